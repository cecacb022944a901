/*
 * Reads commands from standard input, one per line, and turns each into input changes, clock steps
 * or reflective calls on scene objects. Main fixes the culture, prints Engine reports, registers
 * the scenes and loads scene 1 for a first argument of "level", otherwise scene 0. Each line loses
 * any text after '#', is split on whitespace and handed to Run. If a command throws, its message
 * is printed and the loop reads the next line. Find, Call and Argument resolve object paths,
 * components, methods and typed arguments from words shaped as "call <object path>
 * <Component>.<Method> args…".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host: registers the build's two scenes, loads one and runs the player loop on typed commands.
// A tap or key is down for one frame and up the next, each a step of the loop; a wait runs the loop on
// a steady 1/60 s clock. Between commands the loop does not run.
public static class Program
{
    const float Frame = 1f / 60f;

    public static void RegisterScenes()
    {
        SceneManager.RegisterScene(0, "Assets/Scenes/0-0.0LoadinScreen.unity", MenuScene.Build);
        SceneManager.RegisterScene(1, "Assets/Scenes/0-1.0Level.unity", LevelScene.Build);
    }

    public static void Main(string[] args)
    {
        // Makes output use '.' decimals whatever the machine's locale; Number and Argument also
        // pass the invariant culture explicitly.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Each report is prefixed with Time.time, right-aligned in seven characters with two
        // decimals, so 3.5 s prints as "[   3.50] ".
        Engine.Output += report => Console.WriteLine($"[{Time.time,7:F2}] {report}");
        RegisterScenes();
        SceneManager.LoadScene(args.Length > 0 && args[0] == "level" ? 1 : 0);
        string line;
        // Ends when the engine asks to quit or when standard input runs out and ReadLine returns
        // null.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            // For "tap  Jump # note", this gives ["tap", "Jump"]; the null separator splits on any
            // whitespace, and dropping empty entries keeps repeated spaces from making empty
            // words.
            string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            try
            {
                // rest rejoins the words after the command with single spaces, so a button or key
                // name may itself contain spaces.
                Run(words, string.Join(" ", words.Skip(1)));
            }
            catch (Exception exception)
            {
                // Invoke wraps an exception thrown inside the called method in a
                // TargetInvocationException, so the inner one is shown to print the method's own
                // message.
                Console.WriteLine("error: " + (exception is TargetInvocationException ? exception.InnerException : exception).Message);
            }
        }
    }

    static void Run(string[] words, string rest)
    {
        switch (words[0])
        {
            case "hold": Input.SetButton(rest, true); break;
            case "release": Input.SetButton(rest, false); break;
            case "tap": Press(held => Input.SetButton(rest, held)); break;
            // Uses only words[1] as the axis name and words[2] as its value; any later words are
            // ignored.
            case "axis": Input.SetAxis(words[1], Number(words[2])); break;
            case "key": Press(held => Input.SetKey(rest, held)); break;
            case "holdkey": Input.SetKey(rest, true); break;
            case "releasekey": Input.SetKey(rest, false); break;
            case "wait": Engine.Run(Number(words[1]), Frame); break;
            case "call": Call(words); break;
            case "show": Inspector.Show(Find(rest)); break;
            case "time": Console.WriteLine($"time {Time.time:F2}, timeScale {Time.timeScale}"); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    static void Press(Action<bool> set)
    {
        set(true);
        // The first step sees the input down and the second sees it up, so the press and the
        // release each fall in their own frame.
        Engine.Step(Frame);
        set(false);
        Engine.Step(Frame);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // Every live GameObject, active or not, from the stand-in's registry.
    static IEnumerable<GameObject> AllObjects()
    {
        return (IEnumerable<GameObject>)typeof(GameObject).GetProperty("All", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    // An object's name (a root's first), then "/child/grandchild" below it.
    public static GameObject Find(string path)
    {
        // The split is limited to two parts, so "Puzzle/Boulder/Mesh" gives "Puzzle" and
        // "Boulder/Mesh", and the rest goes whole to Transform.Find.
        string[] parts = path.Split('/', 2);
        // Sorting false before true puts same-named roots ahead of children; OrderBy is stable, so
        // registry order decides among equals.
        GameObject root = AllObjects().Where(g => g.name == parts[0]).OrderBy(g => g.transform.parent != null).FirstOrDefault();
        // No matching name gives a null root and a null result, which the next step turns into the
        // "no object" error.
        Transform found = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(parts[1]);
        if (found == null)
            throw new Exception("no object " + path);
        return found.gameObject;
    }

    static AudioClip FindClip(string name)
    {
        // Returns the first AudioClip with that name among the values Inspector.Values yields for
        // any component of any object.
        foreach (GameObject gameObject in AllObjects())
            foreach (Component component in gameObject.GetComponents<Component>())
                foreach (object value in Inspector.Values(component, 0))
                    if (value is AudioClip clip && clip.name == name)
                        return clip;
        throw new Exception("no clip " + name);
    }

    public static void Call(string[] words)
    {
        string[] names = words[2].Split('.');
        // Components are matched by simple type name, and the first match on the object is used.
        Component component = Find(words[1]).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
        if (component == null)
            throw new Exception($"no {names[0]} on {words[1]}");
        string[] args = words.Skip(3).ToArray();
        // Walks from the component's own type up through its base types with DeclaredOnly, so a
        // derived method is found before a base one. Among same-named methods with the same
        // argument count, the first one reflection returns is used, with no check of parameter
        // types.
        for (Type type = component.GetType(); type != null; type = type.BaseType)
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == names[1] && parameters.Length == args.Length)
                {
                    // Each word is converted to the type of the parameter in its position.
                    method.Invoke(component, args.Select((arg, i) => Argument(arg, parameters[i].ParameterType)).ToArray());
                    return;
                }
            }
        throw new Exception($"no method {names[1]} taking {args.Length} arguments on {names[0]}");
    }

    static object Argument(string arg, Type type)
    {
        if (type == typeof(GameObject))
            return Find(arg);
        // Uses the first component on the named object that is an instance of the parameter type,
        // which includes subclasses.
        if (typeof(Component).IsAssignableFrom(type))
            return Find(arg).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? throw new Exception($"no {type.Name} on {arg}");
        if (type == typeof(AudioClip))
            return FindClip(arg);
        if (type == typeof(Vector3))
        {
            // "1,0,-2" gives (1, 0, -2); fewer than three comma-separated numbers throws.
            float[] xyz = arg.Split(',').Select(Number).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        if (type.IsEnum)
            return Enum.Parse(type, arg);
        // Anything else goes through Convert, so "0.5" becomes a float and "10" becomes an int.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }
}
