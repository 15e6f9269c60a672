/*
 * Drives the game from a console: Main checks the level and player arguments, loads saved
 * preferences, starts the scene through Start, then feeds each input line to Execute until input
 * ends and saves preferences. Start must run before any command, since Execute looks objects up
 * among the loaded scene's objects. Frames of 0.02 s run only in Start, tap and wait; hold,
 * release and axis merely change input state for the next frame run.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The start: does the engine's part for the game's scripts. It loads the GamePlay scene, runs its
/// frames of 0.02 s, and takes the player's input as typed commands, one a line.
/// </summary>
public static class Program
{
    const float frameTime = 0.02f;

    public static int Main(string[] args)
    {
        // Both arguments must be integers and the player 1 to 3, matching the three per-player
        // slots GamePlayScene builds; anything else prints usage and exits with code 2.
        if (args.Length != 2 || !int.TryParse(args[0], out int level) || !int.TryParse(args[1], out int player) || player < 1 || player > 3)
        {
            Console.WriteLine("usage: dotnet run --project play -- LEVEL PLAYER (PLAYER 1 to 3)");
            return 2;
        }
        PlayerPrefs.Load("PlayerPrefs.txt");
        Start(level, player);
        string line;
        while ((line = Console.ReadLine()) != null)
            Execute(line);
        // Unity writes PlayerPrefs when the game quits.
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>
    /// Stores the level as the level menu would, loads GamePlay with the player, and runs its first
    /// frame, so that its scripts have started before any input.
    /// </summary>
    public static void Start(int level, int player)
    {
        // ActiveLevel is written before the scene loads because GameManager.Awake reads it when
        // the scene is built.
        PlayerPrefs.SetInt("ActiveLevel", level);
        PlayerPrefs.Save();
        GamePlayScene.player = player;
        // Any scene name other than GamePlay builds no objects, yet still reports loaded.
        SceneManager.build = name =>
        {
            if (name == "GamePlay")
                GamePlayScene.Build();
            Console.WriteLine("scene " + name + " loaded");
        };
        SceneManager.LoadScene("GamePlay");
        Engine.Frame(frameTime);
    }

    public static void Execute(string line)
    {
        // Splitting on spaces with empty entries dropped means extra spaces between words do not
        // matter, and a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string command = words[0];
        string name = words.Length > 1 ? words[1] : null;
        // The second word is matched against object names exactly, first match wins; the lookup
        // runs for every command, but only click, touch and show use it.
        GameObject target = Engine.objects.FirstOrDefault(o => o.name == name);
        if (command == "hold" && name != null)
            CrossPlatformInputManager.SetButtonDown(name);
        else if (command == "release" && name != null)
            CrossPlatformInputManager.SetButtonUp(name);
        else if (command == "tap" && name != null)
        {
            CrossPlatformInputManager.SetButtonDown(name);
            Engine.Frame(frameTime);
            CrossPlatformInputManager.SetButtonUp(name);
        }
        else if (command == "axis" && words.Length >= 3 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            CrossPlatformInputManager.SetAxis(string.Join(" ", words[1..^1]), value);
        else if (command == "wait" && words.Length == 2 && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The frame count is seconds / 0.02 rounded to a whole number: wait 1 runs 50 frames,
            // wait 0.5 runs 25, and a negative time runs none.
            for (int frame = 0; frame < Math.Round(seconds / frameTime); frame++)
                Engine.Frame(frameTime);
        }
        else if ((command == "click" && words.Length >= 3 || command == "touch" || command == "show") && target == null)
            Console.WriteLine("no object named " + name);
        else if (command == "click" && words.Length >= 3 && !target.activeInHierarchy)
            Console.WriteLine(name + " is not active");
        else if (command == "click" && words.Length >= 3)
            target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null, SendMessageOptions.RequireReceiver);
        else if (command == "touch")
            GameObject.FindGameObjectWithTag("Player")?.SendMessage("OnTriggerEnter", target.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
        else if (command == "show")
            Show(target);
        else
            Console.WriteLine("unknown command: " + line.Trim());
    }

    /// <summary>
    /// true or false in any letter case gives a bool, a whole number an int, and anything else goes
    /// to float.Parse with a dot decimal, which throws for a non-number: 3 gives 3, 3.5 gives 3.5f.
    /// </summary>
    static object Argument(string word) =>
        bool.TryParse(word, out bool flag) ? flag : int.TryParse(word, out int whole) ? whole : float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Whether the object is active, then each of its components' public fields and properties, as
    /// the Inspector shows them.
    /// </summary>
    static void Show(GameObject obj)
    {
        Console.WriteLine(obj.name + (obj.activeInHierarchy ? " (active)" : " (inactive)") + " tag " + obj.tag + " layer " + obj.layer);
        foreach (Component component in obj.GetComponents<Component>())
        {
            Console.WriteLine("  " + component.GetType().Name);
            // Walks from the component's own type up to, but not into, MonoBehaviour, Behaviour or
            // Component, listing only members declared at each level, so each appears once, the
            // derived type's first, and the engine base types' members stay out.
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                const BindingFlags members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                // Fields marked HideInInspector are skipped, as the Inspector hides them; indexed
                // properties are skipped below because they cannot be read without an index.
                foreach (FieldInfo field in type.GetFields(members).Where(f => !f.IsDefined(typeof(HideInInspector))))
                    Console.WriteLine("    " + field.Name + ": " + Format(field.GetValue(component)));
                foreach (PropertyInfo property in type.GetProperties(members).Where(p => p.GetIndexParameters().Length == 0))
                    Console.WriteLine("    " + property.Name + ": " + Format(property.GetValue(component)));
            }
            // enabled lives on Behaviour, which the walk leaves out, so it is printed here for
            // Behaviours only; Collider's own enabled field already prints in the walk.
            if (component is Behaviour behaviour)
                Console.WriteLine("    enabled: " + behaviour.enabled);
        }
    }

    /// <summary>
    /// The Unity object and string cases come before the list case, so an object prints by name and
    /// a string quoted rather than as a list; floats show at most three decimals, 0.02 as 0.02 and
    /// 1 as 1; a Unity object that tests false, as a destroyed one does, prints Missing.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "None",
        UnityEngine.Object o => o ? o.name : "Missing",
        string s => "\"" + s + "\"",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };
}
