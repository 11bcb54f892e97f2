// Stand-in for Unity's UI, events and scene manager: the members that the scripts in src/ call.

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners = delegate { };
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { public Events.UnityEvent onClick = new(); }
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Console.WriteLine("LoadScene " + sceneName);
    }
}
