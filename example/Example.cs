// Does Unity's part for the scripts in src/: makes the scene's objects, calls each Start, then runs a frame a line.
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Example
{
    static List<GameObject> roots;
    static GameObject mainContainer, exitpanel;
    static bool quit;

    static Example() => Application.quitting += () => quit = true;

    public static void Main() => Run(Console.In);

    // The scene; the template app button's children are 0 frame, 1 name, 2 icon.
    public static void Run(TextReader input)
    {
        (roots, quit) = (new(), false);
        mainContainer = Ui("mainContainer", null);
        var app = Ui("0", Ui("Content", mainContainer), typeof(Button));
        app.transform.localPosition = new Vector3(-460, 0, 0);
        Ui("Frame", app);
        Ui("Name", app, typeof(Text));
        Ui("Icon", app, typeof(Image));
        exitpanel = Ui("exitpanel", null);
        var jsonstring = Ui("Jsonstring", null, typeof(Jsonstring), typeof(AudioSource)).GetComponent<Jsonstring>();
        (jsonstring.mainContainer, jsonstring.exitpanel) = (mainContainer, exitpanel);
        Ui("SaveJson", null, typeof(SaveJson));
        Ui("ButtonAd", null, typeof(ButtonAd));
        Ui("ButtonAd1", null, typeof(ButtonAd1));
        var scripts = roots.SelectMany(root => root.components.OfType<MonoBehaviour>()).ToList();
        scripts.ForEach(script => Call(script, "Start"));
        for (string line; !quit && (line = input.ReadLine()) != null; Input.buttonsDown.Clear())
        {
            var words = line.Split(' ');
            Guard(() =>
            {
                if (words[0] == "mouse") Input.buttonsDown.Add(int.Parse(words[1]));
                else if (words[0] == "show") roots.ForEach(root => Show(root.transform, ""));
                else if (words[0] != "app") Call(scripts.First(script => script.GetType().Name == words[0]), words[1]);
                else mainContainer.transform.GetChild(0).GetChild(int.Parse(words[1])).GetComponent<Button>().onClick.Invoke();
            });
            scripts.ForEach(script => Call(script, "Update"));
        }
    }

    static GameObject Ui(string name, GameObject parent, params Type[] types)
    {
        var ui = new GameObject(name, types);
        if (parent == null) roots.Add(ui);
        else ui.transform.SetParent(parent.transform);
        return ui;
    }

    // A Start that returns IEnumerator runs as a coroutine: every wait that the scripts yield
    // (a WWW, done when made) is over at once, so it runs through.
    static void Call(MonoBehaviour script, string method) => Guard(() =>
    {
        var result = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        while (result is IEnumerator coroutine && coroutine.MoveNext()) { }
    });

    // As in Unity, an exception is printed and the run goes on.
    static void Guard(Action action)
    {
        try { action(); }
        catch (Exception e) { Console.WriteLine(e.InnerException ?? e); }
    }

    static void Show(Transform transform, string indent)
    {
        var sprite = transform.GetComponent<Image>()?.sprite;
        Console.WriteLine($"{indent}{transform.gameObject.name} at {(Vector2)transform.localPosition} size {((RectTransform)transform).sizeDelta}"
            + (transform.GetComponent<Text>() is Text text ? $" text \"{text.text}\"" : "") + (sprite == null ? "" : $" sprite {sprite.rect.width}x{sprite.rect.height}")
            + (transform.gameObject.activeSelf ? "" : " inactive"));
        foreach (var child in transform.children) Show(child, indent + "  ");
    }
}
