// Stand-in for the Unity engine: the members that the scripts in src/ call. A page, sound or quit prints a line.
using static System.Buffers.Binary.BinaryPrimitives;

namespace UnityEngine;

public class Object
{
    public string name;

    // Copies the object with its components and children; listeners added at run time stay behind.
    public static GameObject Instantiate(GameObject original)
    {
        // The copy keeps the original's name and is always active; Unity adds "(Clone)" to the
        // name and copies the active state.
        var copy = new GameObject(original.name) { components = new() };
        foreach (var c in original.components.Select(c => (Component)c.MemberwiseClone()))
        {
            c.gameObject = copy;
            if (c is Transform t) t.children = new();
            if (c is UI.Button b) b.onClick = new();
            copy.components.Add(c);
        }
        foreach (var child in original.transform.children) Instantiate(child.gameObject).transform.SetParent(copy.transform);
        return copy;
    }
}

public class GameObject : Object
{
    public List<Component> components;
    public bool activeSelf = true;

    // Every object of the stand-in has a RectTransform.
    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        components = types.Prepend(typeof(RectTransform)).Select(type => (Component)Activator.CreateInstance(type)).ToList();
        components.ForEach(c => c.gameObject = this);
    }

    public Transform transform => GetComponent<Transform>();
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour { }

// A root's position is its localPosition; each object is given its parent once.
public class Transform : Component
{
    public List<Transform> children = new();
    public Vector3 localPosition;
    public Vector3 position { get => localPosition; set => localPosition = value; }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void SetParent(Transform parent) => parent.children.Add(this);
}

// Anchors at the parent's centre: anchoredPosition is the x, y of localPosition.
public class RectTransform : Transform
{
    public Vector2 sizeDelta;
    public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 one => new(1, 1);
    public static Vector2 operator /(Vector2 v, float d) => new(v.x / d, v.y / d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public override string ToString() => $"({x}, {y})";

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float dx = target.x - current.x, dy = target.y - current.y, step = MathF.Min(1, maxDistanceDelta / MathF.Sqrt(dx * dx + dy * dy));
        return new(current.x + dx * step, current.y + dy * step);
    }
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
}

public struct Rect
{
    public float width, height;
    /// <summary>
    /// The x and y are dropped here, unlike Unity's Rect, which keeps them.
    /// </summary>
    public Rect(float x, float y, float width, float height) => (this.width, this.height) = (width, height);
}

public class Texture2D(int width, int height)
{
    public int width = width, height = height;
}

public class Sprite
{
    public Rect rect;
    /// <summary>
    /// Only the rect is kept; the texture and pivot, which Unity's Sprite holds, are ignored.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { rect = rect };
}

public class TextAsset { }
/// <summary>
/// The seconds are ignored; in Unity a coroutine that yields this resumes after that much game
/// time.
/// </summary>
public class WaitForSeconds { public WaitForSeconds(float seconds) { } }
public class AudioSource : Behaviour { public void Play() => Console.WriteLine("AudioSource.Play"); }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
/// <summary>
/// Fixed sizes, where Unity reports the real screen's size.
/// </summary>
public static class Screen { public static int width = 1920, height = 1080; }
/// <summary>
/// Fixed at 1/60, where Unity gives each frame's measured time.
/// </summary>
public static class Time { public static float deltaTime = 1f / 60; }

public static class Input
{
    public static HashSet<int> buttonsDown = new();
    public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
}

public static class Application
{
    public static event Action quitting;
    public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    public static void Quit() { Console.WriteLine("Quit"); quitting?.Invoke(); }
}

// Kept in a file, to last from run to run.
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, string> Load() => File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new();
    public static string GetString(string key) => Load().GetValueOrDefault(key, "");
    public static int GetInt(string key) => int.TryParse(GetString(key), out var value) ? value : 0;
    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    public static void SetString(string key, string value)
    {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
    }
}

public class WWWForm : Dictionary<string, string>
{
    /// <summary>
    /// A field added twice keeps only its last value, while Unity's WWWForm keeps both.
    /// </summary>
    public void AddField(string fieldName, string value) => this[fieldName] = value;
}

// Does the real request (through http_proxy where it is set) when made; text is empty where it failed.
public class WWW
{
    static HttpClient client = new();
    byte[] bytes = new byte[0];
    public string text => System.Text.Encoding.UTF8.GetString(bytes);

    public WWW(string url, WWWForm form = null)
    {
        try
        {
            var response = (form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form))).Result;
            if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().Result;
        }
        catch (AggregateException) { }
    }

    // A PNG holds its width and height at bytes 16 to 23.
    public void LoadImageIntoTexture(Texture2D texture) => (texture.width, texture.height) = (ReadInt32BigEndian(bytes.AsSpan(16)), ReadInt32BigEndian(bytes.AsSpan(20)));
}
