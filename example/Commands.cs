/*
 * Parses typed command lines and drives the hosted scene with them. Each command acts on scene
 * objects, the device, network reachability, the server object or PlayerPrefs, and then Run
 * advances one frame. Find extends GameObject.Find so that a path can pick one of several
 * same-named active children. Wait runs many frames with short real pauses between them. Show
 * prints a hierarchy as indented text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The typed commands of the host example.</summary>
public static class Commands
{
    /// <summary>Runs one command line; false when it asks to quit.</summary>
    public static bool Run(string line)
    {
        // Splits at the first space only, so the argument keeps its inner spaces: "type
        // Canvas/Input hello world" gives "type" and "Canvas/Input hello world".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            // A blank line returns at once, without running a frame.
            case "": return true;
            case "quit": return false;
            case "open":
                // Parents the loaded panel under GameMain with worldPositionStays false, which
                // keeps its local layout; a null result is skipped.
                UIResourceLoadMgr.LoadUIPanel(rest, (o, a) => { if (o) ((GameObject)o).transform.SetParent(GameMain.Instance.transform, false); });
                break;
            case "tap":
                GameObject target = Find(rest);
                if (target == null) Console.WriteLine("no active object at " + rest);
                else EngineHost.Tap(target);
                break;
            case "type":
                // The first word is the field's path and the rest, spaces included, becomes its
                // text; with no text the field is emptied.
                string[] pt = rest.Split(new[] { ' ' }, 2);
                GameObject field = GameObject.Find(pt[0]);
                InputField input = field == null ? null : field.GetComponent<InputField>();
                if (input == null) Console.WriteLine("no input field at " + pt[0]);
                else input.text = pt.Length > 1 ? pt[1] : string.Empty;
                break;
            case "send":
                // Splits into at most three pieces, so the argument may contain spaces.
                string[] ps = rest.Split(new[] { ' ' }, 3);
                if (ps.Length < 2) { Console.WriteLine("send <object> <method> [arg]"); break; }
                AndroidDevice.Answer(ps[0], ps[1], ps.Length > 2 ? ps[2] : string.Empty);
                break;
            case "key":
                if (rest == "escape") Input.Press(KeyCode.Escape);
                else Console.WriteLine("key escape");
                break;
            case "net":
                // Any argument other than "none" or "carrier", including an empty one, selects
                // local area network.
                Application.internetReachability = rest == "none" ? NetworkReachability.NotReachable
                    : rest == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "wait":
                // Parsing uses the invariant culture, so "0.5" is written with a dot.
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "show":
                // With no argument, every root in EngineHost.Roots is printed.
                GameObject at = string.IsNullOrEmpty(rest) ? null : Find(rest);
                if (at == null && rest.Length > 0) Console.WriteLine("no active object at " + rest);
                else Console.Write(at == null ? string.Concat(EngineHost.Roots.Select(r => Show(r, 0)).ToArray()) : Show(at, 0));
                break;
            case "server":
                if (Program.Server == null) Console.WriteLine("no server stand-in in this process (start with --server)");
                else if (rest == "stop") Program.Server.StopTcp();
                else if (rest == "start") Program.Server.StartTcp();
                else if (rest == "pause" || rest == "resume") Program.Server.Paused = rest == "pause";
                else Console.WriteLine("server <stop|start|pause|resume>");
                break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All.OrderBy(k => k.Key)) Console.WriteLine(kv.Key + " = " + kv.Value);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        // Every command that breaks out of the switch, an unknown one included, ends with exactly
        // one frame.
        EngineHost.Frame();
        return true;
    }

    /// <summary>GameObject.Find, where a part "name#n" after the first picks the n-th (from 0) active
    /// child of that name, as a person picks one of several cells on the screen.</summary>
    static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        int at = Array.FindIndex(parts, p => p.Contains("#"));
        // Only parts after the first may carry '#'. With no '#' (index -1), or with '#' in the
        // first part (index 0), plain GameObject.Find gets the whole path.
        if (at < 1) return GameObject.Find(path);
        // For "Canvas/List/Cell#2/Icon", at is 2 and "Canvas/List" is found first. Cell#2 then
        // picks the third active child named Cell, and Icon, having no '#', picks the first active
        // child named Icon.
        GameObject go = GameObject.Find(string.Join("/", parts, 0, at));
        for (int i = at; i < parts.Length && go != null; i++)
        {
            string[] nn = parts[i].Split('#');
            // ElementAtOrDefault gives null when the index is past the matching children, which
            // ends the loop with a null result.
            go = go.transform.Cast<Transform>().Where(c => c.name == nn[0] && c.gameObject.activeSelf)
                .Select(c => c.gameObject).ElementAtOrDefault(nn.Length > 1 ? int.Parse(nn[1]) : 0);
        }
        return go;
    }

    /// <summary>Runs frames for that much game time, letting replies from the servers arrive.</summary>
    public static void Wait(float seconds)
    {
        // Durations under half a frame step round to zero frames.
        int frames = (int)Math.Round(seconds / EngineHost.FrameStep);
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Frame();
            // Lets a little real time pass between frames, so that work outside the frame loop can
            // progress.
            Thread.Sleep(2);
        }
    }

    /// <summary>The hierarchy under go: active flags, texts, sprite and texture names, materials with
    /// colours, particle colours, scales other than 1, positions other than 0.</summary>
    public static string Show(GameObject go, int depth)
    {
        var sb = new StringBuilder();
        // Two spaces per depth level; "+" and "-" show activeSelf, not whether the object is
        // active in the hierarchy.
        sb.Append(new string(' ', depth * 2)).Append(go.activeSelf ? "+ " : "- ").Append(go.name);
        Text text = go.GetComponent<Text>();
        if (text != null) sb.Append(" \"").Append(text.text).Append('"').Append(text.enabled ? "" : " (hidden)");
        Image image = go.GetComponent<Image>();
        if (image != null && image.overrideSprite != null) sb.Append(" [").Append(image.overrideSprite.name).Append(']').Append(image.enabled ? "" : " (hidden)");
        RawImage raw = go.GetComponent<RawImage>();
        if (raw != null && raw.texture != null) sb.Append(" [").Append(raw.texture.name).Append(']').Append(raw.enabled ? "" : " (hidden)");
        Graphic graphic = go.GetComponent<Graphic>();
        // Graphic also matches Text, Image and RawImage, so those objects show their material and
        // colour too.
        if (graphic != null && graphic.material != null) sb.Append(" {").Append(graphic.material.name).Append(' ').Append(graphic.color).Append('}');
        ParticleSystem particles = go.GetComponent<ParticleSystem>();
        if (particles != null) sb.Append(" {particles ").Append(particles.startColor).Append('}');
        if (go.transform.localScale != Vector3.one) sb.Append(" scale ").Append(go.transform.localScale);
        if (go.transform.localPosition != Vector3.zero) sb.Append(" at ").Append(go.transform.localPosition);
        InputField input = go.GetComponent<InputField>();
        if (input != null) sb.Append(" <").Append(input.text).Append('>');
        sb.AppendLine();
        // Recurses into all children, inactive ones included.
        foreach (Transform child in go.transform) sb.Append(Show(child.gameObject, depth + 1));
        return sb.ToString();
    }
}
