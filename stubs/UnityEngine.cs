// Stands in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms): the members the game's scripts call, and Engine, the player loop that runs frames and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);

        /// <summary>
        /// Unity copies the original with its components and children; this stub makes a bare
        /// object named after it with "(Clone)" added, holding only the position and rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Unity destroys at the end of the frame and also accepts a component. This stub destroys
        /// a GameObject at once, calling OnDestroy on its scripts, and ignores a component or an
        /// object already removed.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (!Engine.objects.Remove(gameObject)) return;
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                (component as MonoBehaviour)?.Call("OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.Find(g => g.activeSelf && g.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Awake runs here even on an inactive object, whereas Unity waits until the object is
        /// active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// Holds no values, unlike Unity's four-component quaternion, so every rotation is the same
    /// default.
    /// </summary>
    public struct Quaternion { }

    public class Animation : Component
    {
        /// <summary>
        /// Unity's Animation.Play returns whether a clip started; this stub plays nothing and only
        /// logs the name.
        /// </summary>
        public void Play(string animation) => Debug.Log(gameObject.name + " plays " + animation);
    }

    public class AudioClip : Object { }

    // No sound device here: what would be heard is written to the console.
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Debug.Log("music: " + clip.name);

        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    public class AudioListener : Component { }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static string loadedLevelName;

        // Takes effect at the next frame.
        public static void LoadLevel(string name) => Engine.pending = name;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public class HideInInspector : Attribute { }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }

    /// <summary>
    /// The host's side of the engine: the open scene's objects, the frames and the scene loads.
    /// </summary>
    public static class Engine
    {
        public const float frame = 0.02f;
        // The host's set-up for each level name, which builds that scene.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Work that a service answers at the next frame.
        internal static readonly List<Action> later = new List<Action>();
        internal static string pending;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, decimal due)> routines = new List<(MonoBehaviour, IEnumerator, decimal)>();
        static decimal clock;

        // Runs a coroutine to its next yield; WaitForSeconds counts in scaled time.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, clock + (routine.Current is WaitForSeconds wait ? (decimal)wait.seconds : 0)));
        }

        // Runs the frames of the given time: answers, a pending scene load, Start, Update, then the due invokes and coroutines.
        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / frame); frames > 0; frames--)
            {
                List<Action> answers = later.ToList();
                later.Clear();
                answers.ForEach(answer => answer());
                if (pending != null) Load();
                clock += (decimal)frame * (decimal)Time.timeScale;
                List<MonoBehaviour> scripts = objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
                foreach (MonoBehaviour script in scripts.Where(s => !s.started))
                {
                    script.started = true;
                    script.Call("Start");
                }
                foreach (MonoBehaviour script in scripts.Where(s => s != null)) script.Call("Update");
                var due = routines.Where(r => r.due <= clock).ToList();
                routines.RemoveAll(due.Contains);
                foreach (var r in due.Where(r => r.owner != null)) Step(r.owner, r.routine);
            }
        }

        // The open scene's objects go, those kept by DontDestroyOnLoad aside, and the level's set-up builds the new one.
        static void Load()
        {
            string name = pending;
            pending = null;
            objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            Application.loadedLevelName = name;
            scenes[name]();
        }

        // Starts over: every object goes, and the time scale and the stored prefs are cleared.
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            later.Clear();
            pending = null;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
    }
}
