// The engine's part that Unity's player does: loads scene Start, then reads typed commands from
// standard input until it ends, runs the frames, and hands on the pointer, keys and button calls.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Start");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Carries out one typed command; press, move, release and key run one frame.</summary>
    public static void Run(string command)
    {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float N(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            case null:
                return;
            case "wait":
                Engine.Run(N(1));
                return;
            case "press":
                Input.Press(N(1), N(2));
                break;
            case "move":
                Input.Move(N(1), N(2));
                break;
            case "release":
                Input.Release();
                break;
            case "tap":
                Run("press " + w[1] + " " + w[2]);
                Run("release");
                return;
            case "key":
                Input.PressKey(w[1]);
                break;
            case "call":
                Call(w[1], w[2], w.Length > 3 ? w[3] : null);
                return;
            case "load":
                Engine.Load(w[1]);
                return;
            case "seed":
                UnityEngine.Random.InitState(int.Parse(w[1]));
                return;
            case "look":
                foreach (GameObject o in Engine.ActiveObjects.Where(o => o.transform.parent == null))
                    Look(o, "");
                return;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// What a UI button or an engine message does: calls the method on the component of the active
    /// object that has it, with the argument as a number, a word, or another object's component.
    /// A public field of that name is set to the argument instead, as the inspector would.
    /// </summary>
    static void Call(string objectName, string method, string arg)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("no active object " + objectName);
            return;
        }
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethods(Any).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m != null)
            {
                m.Invoke(script, m.GetParameters().Select(p => Arg(p.ParameterType, arg)).ToArray());
                return;
            }
            FieldInfo field = script.GetType().GetField(method);
            if (field != null && arg != null)
            {
                field.SetValue(script, Arg(field.FieldType, arg));
                return;
            }
        }
        Console.WriteLine("no method " + method + " on " + objectName);
    }

    static object Arg(Type type, string arg)
    {
        if (typeof(Component).IsAssignableFrom(type))
            return GameObject.Find(arg).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints an active object, the public fields of its components, and its active children.</summary>
    static void Look(GameObject o, string indent)
    {
        Vector3 p = o.transform.position;
        Vector3 s = o.transform.localScale;
        Console.WriteLine($"{indent}{o.name} ({p.x:0.##}, {p.y:0.##})" + (s.x != 1 ? $" scale {s.x:0.##}" : ""));
        foreach (Component c in o.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(UnityEngine.Object));
            Console.WriteLine($"{indent}  {c.GetType().Name}: " + string.Join(" ", fields.Select(f => f.Name + "=" + Show(f.GetValue(c)))));
        }
        foreach (Transform child in o.transform)
        {
            if (child.gameObject.activeSelf)
                Look(child.gameObject, indent + "  ");
        }
    }

    static string Show(object value)
    {
        switch (value)
        {
            case null:
                return "-";
            case string text:
                return "\"" + text + "\"";
            case Component c:
                return c.gameObject.name;
            case UnityEngine.Object u:
                return u.name;
            case float f:
                return f.ToString("0.##", CultureInfo.InvariantCulture);
            case IDictionary d:
                return "{" + string.Join(" ", d.Keys.Cast<object>().Select(k => k + "=" + d[k])) + "}";
            case IEnumerable items:
                return "[" + string.Join(" ", items.Cast<object>().Select(Show)) + "]";
            default:
                return value.ToString();
        }
    }
}
