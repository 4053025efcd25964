// Stands in for NGUI's UILabel: a label's text.
public class UILabel : UnityEngine.Component
{
    public string text;
}
