// The start: registers the scenes, loads scene 0 and runs frames of 1/30 s, reading commands from standard input
// until "quit", its end or the game's Application.Quit; PlayerPrefs are saved then, as Unity does on quitting.
// Debug.Log lines and every UI text change are printed.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public const float Frame = 1f / 30;
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Main()
    {
        Scenes.Register();
        Host.LoadFirstScene();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Run(line.Trim()); }
            catch (Exception e) { Console.WriteLine("Bad command '" + line.Trim() + "': " + e.Message); }
        }
        PlayerPrefs.Save();
    }

    /// <summary>One command: wait, key, axis, mouse, send, set, remote or show.</summary>
    public static void Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#")) return;
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "wait": Host.Run(Number(w[1]), Frame); break;
            case "key": Host.PressKey(Enum.Parse<KeyCode>(w[1], true)); Host.Step(Frame); break;
            case "axis": Host.SetAxis(string.Join(" ", w.Skip(1).Take(w.Length - 2)), Number(w[^1])); break;
            case "mouse": Host.Mouse(w[1], Number(w[2]), Number(w[3])); break;
            case "send": Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); Host.Step(Frame); break;
            case "set": Set(Find(w[1]), w[2], string.Join(" ", w.Skip(3))); Host.Step(Frame); break;
            case "remote": Host.SetRemoteSetting(w[1], string.Join(" ", w.Skip(2))); break;
            case "show": Show(Find(w[1]), w.Length > 2 ? w[2] : null); break;
            default: throw new ArgumentException("unknown command");
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The GameObject of that name, an active one first.</summary>
    public static GameObject Find(string name) =>
        Host.Objects.Where(o => o.name == name).OrderByDescending(o => o.activeInHierarchy).FirstOrDefault() ?? throw new ArgumentException("no object " + name);

    /// <summary>SendMessage with the argument made into what the receiving method takes.</summary>
    public static void Send(GameObject go, string method, string arg)
    {
        Type type = go.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetMethods(Members))
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == 1)?.GetParameters()[0].ParameterType;
        object value = null;
        if (type == typeof(PointerEventData)) value = new PointerEventData { position = Input.mousePosition };
        else if (arg != null && type != null) value = Convert(arg, type);
        Host.Send(go, method, value);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(GameObject)) return Find(arg);
        if (type == typeof(Transform)) return Find(arg).transform;
        if (type == typeof(Collider)) return Find(arg).GetComponent<Collider>();
        if (type == typeof(Collision))
        {
            var c = Find(arg).GetComponent<Collider>();
            return new Collision { collider = c, contacts = new[] { new ContactPoint { point = c.bounds.center, otherCollider = c } } };
        }
        if (type.IsEnum) return Enum.Parse(type, arg, true);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The component (or the GameObject) and its field or property named "Component.member".</summary>
    static (object target, MemberInfo member) Member(GameObject go, string path)
    {
        string[] cm = path.Split('.');
        object target = cm[0] == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == cm[0]);
        Type t = target.GetType();
        return (target, (MemberInfo)t.GetField(cm[1], Members) ?? t.GetProperty(cm[1], Members));
    }

    /// <summary>Sets a field, or a property through its setter, so a Toggle, Slider or InputField fires onValueChanged as a player's input would.</summary>
    static void Set(GameObject go, string path, string arg)
    {
        var (target, m) = Member(go, path);
        if (m is FieldInfo f) f.SetValue(target, Convert(arg, f.FieldType));
        else ((PropertyInfo)m).SetValue(target, Convert(arg, ((PropertyInfo)m).PropertyType));
    }

    static void Show(GameObject go, string member)
    {
        if (member == null)
        {
            Console.WriteLine(go.name + ": active=" + go.activeInHierarchy + " position=" + go.transform.position);
            return;
        }
        var (target, m) = Member(go, member);
        object v = m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
        Console.WriteLine(go.name + "." + member + " = " + (v is IEnumerable e && !(v is string) ? string.Join(", ", e.Cast<object>()) : v));
    }
}
