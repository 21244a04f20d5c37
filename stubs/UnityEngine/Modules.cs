// Stand-in for the Unity engine (UnityEngine): time, physics, animation, camera, sound, input,
// GUI buttons, PlayerPrefs, WWW and the application. Nothing is drawn or heard; each keeps the
// state that the scripts read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameTime = 1f / 60f;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        /// <summary>
        /// Each call is one frame of exactly 1/60 s times timeScale, so deltaTime never follows
        /// real time as Unity's does; unscaledTime grows by 1/60 whatever timeScale is.
        /// </summary>
        internal static void Advance()
        {
            deltaTime = frameTime * timeScale;
            time += deltaTime;
            unscaledTime += frameTime;
        }

        internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; unscaledTime = 0; }
    }

    public static class Physics
    {
        /// <summary>The scene's setting.</summary>
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Unlike Unity's physics, bodies move by Time.deltaTime rather than a fixed time step,
        /// angularVelocity is never applied and colliders never push bodies apart.
        /// </summary>
        internal static void Step(List<GameObject> live)
        {
            foreach (var body in live.SelectMany(go => go.components.OfType<Rigidbody>()).ToList())
            {
                if (!body.gameObject.activeInHierarchy)
                    continue;
                if (body.useGravity)
                    body.velocity = body.velocity + gravity * Time.deltaTime;
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            PlayerLoop.Triggers(live.SelectMany(go => go.components.OfType<BoxCollider>()).Where(c => c.live).ToList());
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal bool live { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The boxes are centred at the positions and sized by size times localScale.</summary>
        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.localScale, sb = other.transform.localScale;
            return Math.Abs(a.x - b.x) * 2 < size.x * sa.x + other.size.x * sb.x
                && Math.Abs(a.y - b.y) * 2 < size.y * sa.y + other.size.y * sb.y
                && Math.Abs(a.z - b.z) * 2 < size.z * sa.z + other.size.z * sb.z;
        }
    }

    public class Animator : Behaviour
    {
        struct Event { public string state; public float time; public string method; }

        List<Event> events = new List<Event>();
        /// <summary>The state that plays each time the object is enabled, as Unity's default state.</summary>
        public string defaultState;
        public string state { get; private set; }
        float stateTime;

        /// <summary>Host call: an animation event that calls method on this object at seconds into state.</summary>
        public void AddEvent(string stateName, float seconds, string method)
        {
            events.Add(new Event { state = stateName, time = seconds, method = method });
        }

        public void Play(string stateName) { Play(stateName, 0, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // The layer and normalizedTime are ignored and the state always restarts from its
            // beginning, whereas Unity starts it at normalizedTime.
            state = stateName;
            stateTime = -1;
        }

        internal void OnEnable()
        {
            state = defaultState;
            stateTime = -1;
        }

        internal void Advance(float dt)
        {
            if (!enabled || state == null)
                return;
            float from = stateTime;
            stateTime = Math.Max(stateTime, 0) + dt;
            string playing = state;
            foreach (var e in events.ToArray())
                if (e.state == playing && e.time > from && e.time <= stateTime && state == playing && gameObject.activeInHierarchy)
                    PlayerLoop.SendMessage(gameObject, e.method);
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5;

        /// <summary>The first active camera of the scene.</summary>
        public static Camera main
        {
            get
            {
                // Unity's Camera.main is the first enabled camera tagged MainCamera; this takes
                // the first camera on any active object, enabled or not, with no tag check.
                foreach (var go in PlayerLoop.ActiveObjects())
                    if (go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>The clip last started, by Play or PlayOneShot; nothing is heard.</summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play() { lastPlayed = clip; }
        public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Color fogColor;
    }

    public enum SystemLanguage { English, Portuguese, Japanese, Spanish, French, ChineseSimplified, Korean, Russian, Unknown }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>Follows the LANG environment variable, as a device follows its settings.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
                string[] codes = { "en", "pt", "ja", "es", "fr", "zh", "ko", "ru" };
                for (int i = 0; i < codes.Length; i++)
                    if (lang.StartsWith(codes[i]))
                        return (SystemLanguage)i;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only logs the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, not the device's screen as in Unity.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Input
    {
        /// <summary>
        /// Always zero, so no touch is ever reported.
        /// </summary>
        public static int touchCount { get { return 0; } }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        internal static string clicked;

        /// <summary>Host call: the button with this label answers true once, in this frame's OnGUI.</summary>
        public static void Click(string label) { clicked = label; }

        public static bool Button(Rect position, string text)
        {
            if (clicked != text)
                return false;
            clicked = null;
            return true;
        }
    }

    /// <summary>Keeps its strings in a file of key and value lines that lasts between runs.</summary>
    public static class PlayerPrefs
    {
        static string _path;
        static Dictionary<string, string> values;

        /// <summary>Host setting: the file, chosen by the host.</summary>
        public static string path
        {
            get { return _path; }
            set { _path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (_path != null && File.Exists(_path))
                        foreach (var line in File.ReadAllLines(_path))
                            if (line.Contains('\t'))
                                values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            if (_path != null)
                File.WriteAllLines(_path, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    /// <summary>Fetches its address at once, blocking with a short timeout; then holds text or error.</summary>
    public class WWW
    {
        public string text { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) })
                {
                    var response = client.GetAsync(url).Result;
                    text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Host setting: what builds each scene (Unity's scene files).</summary>
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        /// <summary>At the end of the frame, every object but those kept is removed and scene n is built.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.sceneToLoad = sceneBuildIndex;
        }
    }
}
