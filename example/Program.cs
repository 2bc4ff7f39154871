// The host's part of the engine: boots it, then reads typed commands from standard input, one a line,
// stepping frames at 60 per second.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    const float Frame = 1f / 60;
    /// <summary>
    /// Starts at (640, 360); lift sends whatever position touch or move last set.
    /// </summary>
    static Vector2 pointer = new Vector2(640, 360);

    static void Main()
    {
        Engine.Boot();
        Engine.Step(Frame);
        string line;
        // The loop ends at end of input or on quit; Engine.Quit runs after either.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            // Only the first space splits the line: "press Top Panel" gives command press and rest
            // "Top Panel".
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (command == "quit") break;
            float seconds;
            // Steps round(seconds × 60) frames and skips the per-command frame: "wait 0.5" is 30,
            // "wait 0.01" rounds to 1, and zero or less is none. A number that does not parse
            // falls through to Run's usage line.
            if (command == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Step(Frame);
                continue;
            }
            // Number's FormatException becomes the usage line; other exceptions still end the
            // program.
            try
            {
                Run(command, rest);
            }
            catch (FormatException)
            {
                Run("usage", "");
            }
            // One frame runs after each command, so its effects happen before the next line is
            // read.
            Engine.Step(Frame);
        }
        Engine.Quit();
    }

    static void Run(string command, string rest)
    {
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target;
        switch (command)
        {
            case "press":
                if ((target = Target(rest)) != null) target.SendMessage("OnPress", true);
                break;
            case "release":
                if ((target = Target(rest)) != null) Release(target);
                break;
            case "tap":
                // Press, one frame, then release: the two halves land in different frames, and
                // with Main's step a tap costs two frames.
                if ((target = Target(rest)) == null) break;
                target.SendMessage("OnPress", true);
                Engine.Step(Frame);
                Release(target);
                break;
            case "drag":
                // The last two words are DX and DY, and the name is what precedes them, cut off by
                // two LastIndexOf passes: "drag Top Knob 10 -5" cuts to "Top Knob 10", then "Top
                // Knob", with DX 10 and DY -5.
                if (words.Length < 3) goto default;
                string name = rest.Substring(0, rest.LastIndexOf(' ')).TrimEnd();
                name = name.Substring(0, name.LastIndexOf(' ')).TrimEnd();
                if ((target = Target(name)) != null) target.SendMessage("OnDrag", new Vector2(Number(words[words.Length - 2]), Number(words[words.Length - 1])));
                break;
            case "dragout":
                if ((target = Target(rest)) != null) target.SendMessage("OnDragOut");
                break;
            case "doubleclick":
                if ((target = Target(rest)) != null) target.SendMessage("OnDoubleClick");
                break;
            case "touch":
            case "move":
                if (words.Length < 2) goto default;
                // Coordinates are offsets added to 640 and 360: "touch -40 20" sets (600, 380).
                pointer = new Vector2(Number(words[0]) + 640, Number(words[1]) + 360);
                Input.SetPointer(true, pointer);
                break;
            case "lift":
                Input.SetPointer(false, pointer);
                break;
            case "key":
                if (words.Length < 1) goto default;
                Input.PressKey(words[0]);
                break;
            case "banner":
                AlraTec.Ad.Banner.Raise();
                break;
            case "interstitial":
                AlraTec.Ad.Interstitial.Raise();
                break;
            case "show":
                // The object is looked up directly, not through Target, so a disabled collider
                // does not stop it.
                target = GameObject.Find(rest);
                if (target == null) Console.WriteLine("no active " + rest);
                else Show(target.transform, 0);
                break;
            default:
                Console.WriteLine("usage: wait S | press|release|tap|dragout|doubleclick|show NAME | drag NAME DX DY | touch|move X Y | lift | key K | banner | interstitial | quit");
                break;
        }
    }

    static void Release(GameObject target)
    {
        // OnPress(false) goes before OnClick, the order that release and tap both rely on.
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
    }

    /// <summary>An active object whose collider, if any, is enabled; else null, with a line saying why.</summary>
    static GameObject Target(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            Console.WriteLine("no active " + name);
            return null;
        }
        // Only a Collider that exists and is disabled rejects the object; one with no Collider is
        // returned.
        Collider collider = found.GetComponent<Collider>();
        if (collider != null && !collider.enabled)
        {
            Console.WriteLine(name + " ignores input (collider off)");
            return null;
        }
        return found;
    }

    /// <summary>
    /// Prints the object, then recurses into each child one level deeper, indenting two spaces per
    /// level; position is local, but rotation is world-space eulerAngles.
    /// </summary>
    static void Show(Transform t, int depth)
    {
        GameObject o = t.gameObject;
        string line = new string(' ', depth * 2) + o.name + (o.activeSelf ? " active" : " inactive")
            + " pos " + Format(t.localPosition) + " rot " + Format(t.eulerAngles);
        UILabel label = o.GetComponent<UILabel>();
        if (label != null) line += " label \"" + label.text + "\"";
        UISprite sprite = o.GetComponent<UISprite>();
        if (sprite != null) line += " sprite " + sprite.spriteName;
        UIRect rect = o.GetComponent<UIRect>();
        if (rect != null) line += " alpha " + Fixed(rect.alpha);
        AudioSource source = o.GetComponent<AudioSource>();
        // The clip part appears only when a clip is set, e.g. " clip 1.00s stopped".
        if (source != null && source.clip != null) line += " clip " + Fixed(source.clip.length) + "s" + (source.isPlaying ? " playing" : " stopped");
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, depth + 1);
    }

    static string Format(Vector3 v)
    {
        // Invariant culture keeps '.' as the decimal mark; (640, 360, 0) prints as "(640.0, 360.0,
        // 0.0)".
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", v.x, v.y, v.z);
    }

    static string Fixed(float f)
    {
        return f.ToString("F2", CultureInfo.InvariantCulture);
    }

    static float Number(string s)
    {
        return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
