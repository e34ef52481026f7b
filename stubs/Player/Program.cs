// Stand-in for the Unity player, not Unity: it registers the scenes of src/Scenes.cs, opens "Menu" and runs frames
// while it reads commands from standard input, one a line:
//   wait S             run S seconds of frames
//   click X Y          release the mouse at screen pixel (X, Y) and run that frame
//   press Type.method  call that public method on the active component of that type (or a static one, with
//                      arguments after it), as a UI button does, then run a frame
//   show               print the screen: what each active object shows, where, and the sound playing
//   quit               stop (so does the end of input)
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.register();
SceneManager.LoadScene("Menu");
Engine.run(1);

for (string line; (line = Console.ReadLine()) != null;) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try {
        switch (words.FirstOrDefault()) {
            case null: break;
            case "quit": return;
            case "wait": Engine.run(float.Parse(words[1])); break;
            case "click": Engine.click(float.Parse(words[1]), float.Parse(words[2])); break;
            case "press": press(words); break;
            case "show": show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException) {
        Console.WriteLine("cannot read: " + line);
    }
}

static void press(string[] words) {
    string[] name = words[1].Split('.');
    Type type = typeof(Scenes).Assembly.GetType(name[0]);
    MethodInfo method = type?.GetMethod(name.Last());
    Object[] found = type == null ? [] : Object.FindObjectsOfType(type, true);
    // A button that hid itself is still found.
    Object target = found.FirstOrDefault(c => ((Component)c).gameObject.activeInHierarchy) ?? found.FirstOrDefault();
    if (method == null || (!method.IsStatic && target == null)) {
        Console.WriteLine("nothing to press: " + words[1]);
        return;
    }
    object[] arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType)).ToArray();
    try {
        object result = method.Invoke(method.IsStatic ? null : target, arguments);
        if (method.ReturnType != typeof(void)) Console.WriteLine(words[1] + ": \"" + result + "\"");
    } catch (TargetInvocationException e) {
        Console.WriteLine("Exception: " + e.InnerException);
    }
    Engine.frame();
}

static void show() {
    foreach (Component c in Object.FindObjectsOfType<Component>()) {
        string shown = c switch {
            TextMeshProUGUI t => $"text \"{t.text}\" {t.color}",
            Image i => "image " + i.sprite?.name,
            SpriteRenderer s => $"sprite {s.sprite?.name} {s.color}",
            _ => null
        };
        Vector3 scale = c.transform.lossyScale;
        if (shown == null || scale.x == 0 || scale.y == 0) continue;
        Vector3 at = c.transform is RectTransform ? c.transform.position : Camera.main.WorldToScreenPoint(c.transform.position);
        Console.WriteLine($"{path(c.transform)}: {shown} at ({at.x:0}, {at.y:0})");
    }
    foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying)) {
        Console.WriteLine($"{path(source.transform)}: sound {source.clip?.name}, volume {source.volume}");
    }
}

static string path(Transform t) => t.parent is null ? t.gameObject.name : path(t.parent) + "/" + t.gameObject.name;
