/*
 * Runs one typed command per call against the host: it loads scenes, clicks buttons, calls public
 * methods by reflection, runs frames, fakes speed, collisions, triggers, keys and mouse presses,
 * and prints objects or static values. The static constructor hands Scenes.Build to EngineHost
 * before any command runs, so a load can build its scene. Objects are looked up in
 * EngineHost.Objects by name, tag or component. Lookup failures, bad arguments and exceptions
 * thrown inside reflected calls are caught in Run and printed, so one bad line does not end the
 * loop in Program.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part, one typed command a line: input, events the scene wires, frames, and what shows.
public static class Commands
{
    const string Usage = @"commands:
  load N             the host loads scene N
  click NAME         the active button NAME is clicked
  call TYPE.METHOD [N]  the public METHOD of the first active TYPE, with N if given
  key NAME           the key goes down and up in the next frame (Escape)
  frames N           N frames run (0.02 s each)
  speed V            the bike's speed in km/h
  hit                the bike collides with something
  touch TAG          the bike enters the first active trigger tagged TAG (trafficCar, Destination)
  mouse NAME X Y     the mouse is pressed at screen point X Y on object NAME
  show NAME          an object, active or not, and its children; show TYPE.FIELD: a static value
  state              the scene, time scale, audio and PlayerPrefs";

    /// <summary>
    /// A static constructor runs before Commands is first used, such as Program's first "load 0",
    /// so the builder is in place before any LoadScene.
    /// </summary>
    static Commands()
    {
        EngineHost.sceneBuilder = Scenes.Build;
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries keeps repeated spaces from making empty words. A blank line gives
        // zero words and falls into the empty case, which does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The rest of the line keeps its inner spaces, so "show Distance Bar" passes "Distance
        // Bar" whole. Commands of one word get an empty rest.
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "": break;
                case "load": EngineHost.LoadScene(int.Parse(words[1])); break;
                case "click": Click(rest); break;
                // With a third word, "call TruckScript.nextBtnScript 1" passes 1 as the only
                // argument. Without one, Invoke gets no arguments, which suits parameterless
                // methods.
                case "call": Call(words[1], words.Length > 2 ? int.Parse(words[2]) : (int?)null); break;
                case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                case "frames":
                    // The loop stops early once a frame sets quit. "frames 0" or a negative count
                    // runs no frame.
                    for (int i = int.Parse(words[1]); i > 0 && !EngineHost.quit; i--)
                        EngineHost.Frame();
                    break;
                // Invariant culture makes "90.5" parse with a dot on every machine.
                case "speed": RMCRealisticMotorcycleController.mySpeed = float.Parse(words[1], CultureInfo.InvariantCulture); break;
                // Bike() throws from First when no active Player-tagged object exists, and that is
                // reported as not found.
                case "hit": Bike().SendMessage("OnCollisionEnter", new Collision()); break;
                case "touch": Touch(words[1]); break;
                case "mouse":
                    // The position is set before OnMouseDown is sent, so the handler can read the
                    // new point.
                    Input.mousePosition = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture), 0);
                    Find(words[1]).SendMessage("OnMouseDown");
                    break;
                case "show": Show(rest); break;
                case "state":
                    Console.WriteLine($"scene {EngineHost.scene}, time scale {Time.timeScale}, volume {AudioListener.volume}, audio paused {AudioListener.pause}");
                    Console.WriteLine("PlayerPrefs: " + EngineHost.Prefs);
                    break;
                default: Console.WriteLine(Usage); break;
            }
        }
        catch (TargetInvocationException e)
        {
            // Reflection wraps whatever the invoked method throws, so the inner exception's type
            // and message are printed instead of the wrapper's.
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        catch (Exception e) when (e is InvalidOperationException || e is NullReferenceException)
        {
            // First on an empty sequence throws InvalidOperationException, and a null object or
            // method gives NullReferenceException. Both report the rest of the line as not found.
            Console.WriteLine("not found: " + rest);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // This catches parse errors, missing words such as "load" with no number, unknown key
            // names, and a TYPE.MEMBER with no dot, whose Substring length of -1 throws
            // ArgumentOutOfRangeException. All of them print the usage text.
            Console.WriteLine(Usage);
        }
    }

    /// <summary>
    /// Find also matches inactive objects and takes the first in EngineHost.Objects order.
    /// </summary>
    static GameObject Find(string name) => EngineHost.Objects.First(o => o.name == name);

    static GameObject Bike() => EngineHost.Objects.First(o => o.tag == "Player" && o.activeInHierarchy);

    static void Click(string name)
    {
        // The button must sit on an active object and be interactable. Locked level buttons in
        // scene 3 are therefore refused with a message rather than clicked.
        Button button = EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)?.GetComponent<Button>();
        if (button == null || !button.interactable)
            Console.WriteLine("no active button " + name);
        else
            button.onClick.Invoke();
    }

    static void Call(string typeAndMethod, int? argument)
    {
        (Type type, string method) = TypeAndMember(typeAndMethod);
        // The target is the first active object that holds the type. With none, First throws and
        // the command reports not found.
        Component target = EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).First(c => c != null);
        object result = type.GetMethod(method).Invoke(target, argument == null ? null : new object[] { argument.Value });
        if (result is GameObject go)
            Console.WriteLine("made " + go.name + " at " + go.transform.position);
    }

    static void Touch(string tag)
    {
        GameObject bike = Bike();
        // Only an enabled trigger collider on an active object counts. A car whose collider was
        // switched off after a near pass is skipped, and the next one is taken.
        Collider trigger = EngineHost.Objects.Where(o => o.tag == tag && o.activeInHierarchy).Select(o => o.GetComponent<Collider>())
            .FirstOrDefault(c => c != null && c.enabled && c.isTrigger);
        if (trigger == null)
        {
            Console.WriteLine("no trigger tagged " + tag);
            return;
        }
        // Both sides are told: the bike's scripts receive the trigger, and BroadcastMessage also
        // reaches the trigger object's children, such as a traffic car's Sensor.
        bike.SendMessage("OnTriggerEnter", trigger);
        trigger.gameObject.BroadcastMessage("OnTriggerEnter", bike.GetComponent<Collider>());
    }

    static void Show(string name)
    {
        // Objects are searched first, so a name with a dot that matches an object shows that
        // object and not a static member.
        GameObject go = EngineHost.Objects.FirstOrDefault(o => o.name == name);
        if (go == null && name.Contains('.'))
        {
            (Type type, string field) = TypeAndMember(name);
            // Members are searched among both public and non-public statics. First throws when the
            // name matches none, and that is reported as not found.
            MemberInfo member = type.GetMember(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).First();
            Console.WriteLine(name + " = " + (member is FieldInfo f ? f.GetValue(null) : ((PropertyInfo)member).GetValue(null)));
            return;
        }
        // A name that matches no object and has no dot leaves go null, which throws here and is
        // reported as not found.
        Console.WriteLine(Describe(go) + " at " + go.transform.position + " turned " + go.transform.rotation);
        for (int i = 0; i < go.transform.childCount; i++)
            Console.WriteLine("  " + i + " " + Describe(go.transform.GetChild(i).gameObject));
    }

    static string Describe(GameObject go)
    {
        // activeSelf reports the object's own flag even when a parent is hidden.
        string text = go.name + (go.activeSelf ? " active" : " inactive");
        if (go.GetComponent<Text>() is Text t) text += " text \"" + t.text + "\"";
        if (go.GetComponent<Image>() is Image image) text += " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + " sprite " + image.sprite?.name;
        if (go.GetComponent<Slider>() is Slider slider) text += " value " + slider.value;
        if (go.GetComponent<Button>() is Button button) text += button.interactable ? " interactable" : " not interactable";
        return text;
    }

    // "TYPE.MEMBER": the type, looked up in the game and the stand-ins, and the member's name.
    static (Type, string) TypeAndMember(string name)
    {
        // The last dot splits the string, so a namespaced type keeps its dots and only the final
        // part is taken as the member.
        int dot = name.LastIndexOf('.');
        // Every loaded assembly is asked in turn, and the first that resolves the type wins.
        Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name.Substring(0, dot))).First(t => t != null);
        return (type, name.Substring(dot + 1));
    }
}
