/*
 * Runs the game from standard input. Main keeps the PlayerPrefs path in prefsFile, registers the
 * scenes through Scenes.Register and loads build index 0. It then echoes each input line and hands
 * it to Run, which splits it into words and dispatches on the first word. Lookup, Arg and Value
 * turn those words into objects and typed values. Show prints the active scene as an indented
 * tree. Commands that change the game call UnityPlayer.Step before they answer. A command that
 * throws becomes an "error:" line, so a bad command never stops the loop.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the Unity player's part: loads the PlayerPrefs file, registers the scenes, loads scene 0
// and takes typed commands, one a line, until the end of input; then saves the PlayerPrefs.
public static class Program
{
    /// <summary>
    /// Shared by Main, which loads this file at start and saves it at the end, and by the prefs
    /// command, which saves it and then prints the same file.
    /// </summary>
    static string prefsFile;

    public static void Main(string[] args)
    {
        prefsFile = args.Length > 0 ? args[0] : "playerprefs.txt";
        UnityPlayer.LoadPrefs(prefsFile);
        Scenes.Register();
        SceneManager.LoadScene(0);
        // The scene load is followed by one Step, as every state-changing command below is, so the
        // first command meets the scene after that step.
        UnityPlayer.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoing the command first keeps each result in the output directly under the line
            // that produced it.
            Console.WriteLine("> " + line);
            try
            {
                // A missing word also ends up in the catch below. For example, "call Canvas" alone
                // throws an index exception at w[2] and prints an "error:" line.
                Console.WriteLine(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        PlayerPrefs.Save();
    }

    // One command; a name with spaces goes in double quotes.
    public static string Run(string line)
    {
        // A quoted run gives group 1 without its quotes; anything else is a run of non-spaces. For
        // example, call "Main Menu" Play gives call, Main Menu, Play. An empty line gives no
        // words, so FirstOrDefault is null and the default help text is returned.
        string[] w = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // This is looked up afresh for each command. In scenes without an active object tagged
        // "Car" it is null, and hit and speed then fail with an error line.
        GameObject car = GameObject.FindWithTag("Car");
        switch (w.FirstOrDefault())
        {
            case "call":
                GameObject target = Lookup(w[1]);
                // A button's click may also turn an object on or off.
                if (w[2] == "SetActive") target.SetActive(bool.Parse(w[3]));
                else if (w.Length > 3) target.SendMessage(w[2], Arg(w[3]));
                else target.SendMessage(w[2]);
                UnityPlayer.Step();
                return "called " + w[1] + " " + w[2];
            case "set":
                // Components are tried in the object's order, Transform first. The first one with
                // a public field of that name takes the value, and only that one.
                foreach (Component c in Lookup(w[1]).GetComponents<Component>())
                {
                    FieldInfo field = c.GetType().GetField(w[2]);
                    if (field == null) continue;
                    field.SetValue(c, Value(w[3], field.FieldType));
                    UnityPlayer.Step();
                    return "set " + c.GetType().Name + "." + w[2] + " = " + w[3];
                }
                // Reached only when no component on the object has such a field.
                return "no field " + w[2];
            case "wait":
                UnityPlayer.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                return "waited " + w[1] + " s";
            case "hit":
                UnityPlayer.Touch(Lookup(w[1]), car.GetComponent<Collider>());
                UnityPlayer.Step();
                return "the car hit " + w[1];
            case "speed":
                // The speed is set along the car's current facing. Unlike the other changing
                // commands, no Step follows.
                car.GetComponent<Rigidbody>().velocity = car.transform.forward * float.Parse(w[1], CultureInfo.InvariantCulture);
                return "car speed " + w[1] + " m/s";
            case "key":
                // The name must match a KeyCode member exactly; an unknown name throws.
                UnityPlayer.PressKey(Enum.Parse<KeyCode>(w[1]));
                UnityPlayer.Step();
                return "pressed " + w[1];
            case "show":
                StringBuilder text = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + " \"" + SceneManager.GetActiveScene().name + "\"\n");
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, "  ", text);
                // TrimEnd drops the newline that the last AppendLine in Show leaves.
                return text.ToString().TrimEnd();
            case "prefs":
                PlayerPrefs.Save();
                // Saving first makes the file hold the current values. If there is no file, the
                // reply is empty.
                return File.Exists(prefsFile) ? File.ReadAllText(prefsFile).TrimEnd() : "";
            default:
                return "commands: call OBJECT METHOD [ARG], set OBJECT FIELD VALUE, wait SECONDS, hit OBJECT, speed MPS, key NAME, show, prefs";
        }
    }

    // The active object of that name or path, or an inactive one by its full path.
    public static GameObject Lookup(string path)
    {
        // An inactive object is invisible to GameObject.Find, so the fallback walks the names
        // itself. It starts from the active scene's roots and takes one direct child per name. For
        // example, "Main Menu/Quit Panel" reaches the inactive panel, while "Quit Panel" alone
        // throws, since it is not a root.
        GameObject found = GameObject.Find(path);
        if (found != null) return found;
        string[] names = path.Split('/');
        Transform t = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(g => g.name == names[0])?.transform;
        foreach (string name in names.Skip(1)) t = t?.Find(name);
        return t?.gameObject ?? throw new Exception("no object " + path);
    }

    /// <summary>
    /// The order matters: "3" stays an int, "1.5" becomes a float, "true" a bool, and anything else
    /// a string. MonoBehaviour.Call later converts such a value to the receiving parameter's type.
    /// </summary>
    static object Arg(string s)
    {
        if (int.TryParse(s, out int i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        if (bool.TryParse(s, out bool b)) return b;
        return s;
    }

    /// <summary>
    /// A Vector3 is written as "x,y,z" with no spaces, since spaces split words; fewer than three
    /// parts throw. Enums are parsed by member name, and other types go through ChangeType with the
    /// invariant culture, so "2.5" becomes a float.
    /// </summary>
    static object Value(string s, Type type)
    {
        if (type == typeof(Vector3))
        {
            float[] v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        return type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    static void Show(Transform t, string indent, StringBuilder text)
    {
        // An object switched off itself is skipped together with its whole subtree.
        if (!t.gameObject.activeSelf) return;
        text.Append(indent + t.gameObject.name);
        if (t.position.magnitude > 0) text.Append(" pos " + t.position);
        // The 0.01 threshold hides rotations that are zero apart from rounding.
        if (t.rotation.eulerAngles.magnitude > 0.01f) text.Append(" rot " + t.rotation.eulerAngles);
        Text label = t.GetComponent<Text>();
        if (label != null) text.Append(" text \"" + label.text.TrimEnd() + "\"");
        Button button = t.GetComponent<Button>();
        if (button != null) text.Append(button.interactable ? " [button]" : " [button, not usable]");
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ", text);
    }
}
