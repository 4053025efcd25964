// Stands in for SmartLocalization's LanguageManager: reads the texts of the game's language file, Language.resx, beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        public static readonly LanguageManager Instance = new LanguageManager();
        readonly Dictionary<string, string> texts = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Language.resx")).Root
            .Elements("data").ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value"));

        public string GetTextValue(string key) => texts[key];
    }
}
