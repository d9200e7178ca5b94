/*
 * Turns one typed line into a call on Host or a printout of game state. Run splits the line into
 * words and checks the first word and the word count. Numbers are parsed with the invariant
 * culture, and any line that matches no command prints the usage text. Drive moves the
 * Player-tagged car onto a named object, but only while its controller allows control and time
 * runs. Show prints the scene, time scale and audio pause, then one line for each object that
 * Describe finds state for, and one line naming the rest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands of the example host: press a button, drive the car, wait, click, show.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Length in seconds of one simulated step; wait converts its time into a count of these steps,
    /// and click passes it to Host.
    /// </summary>
    const float Frame = 0.02f;

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so "press  A  B" still has three words; a blank line
        // has none and falls through to the usage message.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length == 0 ? "" : words[0];
        // && binds tighter than ||, so press needs exactly three words, or four with an integer
        // last; "press A B x" is unknown.
        if (command == "press" && (words.Length == 3 || words.Length == 4 && int.TryParse(words[3], out _)))
        {
            // The fourth word is parsed again only after TryParse accepted it; with three words
            // the count is null.
            Host.Press(words[1], words[2], words.Length == 4 ? int.Parse(words[3]) : (int?)null);
        }
        else if (command == "drive" && words.Length == 2)
        {
            Drive(words[1]);
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Seconds become whole steps: wait 1 gives 1 / 0.02 = 50 calls, and zero or a negative
            // time gives none.
            for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
            {
                Host.Step(Frame);
            }
        }
        else if (command == "click" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            Host.Click(x, y, Frame);
        }
        else if (command == "show" && words.Length == 1)
        {
            Show();
        }
        else
        {
            Console.WriteLine("Unknown command: " + line + " (press OBJECT METHOD [N], drive OBJECT, wait SECONDS, click X Y, show)");
        }
    }

    /// <summary>The player's car moves onto the object, while its controller can control it and
    /// time runs.</summary>
    static void Drive(string name)
    {
        // The car is the first object in Host.ActiveObjects tagged Player; Scenes makes one such
        // car per level, all inactive at first.
        GameObject car = Host.ActiveObjects.FirstOrDefault(o => o.tag == "Player");
        GameObject target = Host.Find(name);
        if (car == null || target == null)
        {
            // A missing car is reported before a missing target, so with neither the message names
            // only the car.
            Console.WriteLine(car == null ? "There is no car to drive" : "No active object is named " + name);
        }
        else if (!car.GetComponent<RCC_CarControllerV3>().canControl)
        {
            Console.WriteLine("The car's controller can't control it now");
        }
        else if (Time.timeScale == 0)
        {
            Console.WriteLine("Time is stopped: the car can't move");
        }
        else
        {
            // A direct jump to the target's position; nothing between the two points is checked.
            car.transform.position = target.transform.position;
            Console.WriteLine(car.name + " is at " + target.name + " " + car.transform.position);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time scale "
                          + Time.timeScale + (AudioListener.pause ? ", audio paused" : ""));
        List<string> plain = new List<string>();
        foreach (GameObject o in Host.ActiveObjects)
        {
            string state = Describe(o);
            if (state == "")
            {
                plain.Add(o.name);
            }
            else
            {
                Console.WriteLine("  " + o.name + ":" + state);
            }
        }
        // Printed even when every object had state, then with nothing after the colon.
        Console.WriteLine("  also active: " + string.Join(", ", plain));
    }

    static string Describe(GameObject o)
    {
        // Each check appends a fragment starting with a space, so the empty string means nothing
        // matched, which Show relies on.
        string state = "";
        Text text = o.GetComponent<Text>();
        if (text != null)
        {
            state += " \"" + text.text + "\"";
        }
        Image image = o.GetComponent<Image>();
        if (image != null)
        {
            state += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        }
        Button button = o.GetComponent<Button>();
        if (button != null)
        {
            state += button.interactable ? " button on" : " button off";
        }
        MeshRenderer renderer = o.GetComponent<MeshRenderer>();
        if (renderer?.material != null)
        {
            state += " material " + renderer.material.name + (renderer.material.mainTexture != null ? " (" + renderer.material.mainTexture.name + ")" : "");
        }
        AudioSource source = o.GetComponent<AudioSource>();
        if (source != null && source.isPlaying)
        {
            state += " playing " + source.clip.name + (source.loop ? " (looping)" : "");
        }
        if (o.GetComponent<ParticleSystem>()?.isPlaying == true)
        {
            state += " playing dust";
        }
        if (o.GetComponent<Rigidbody>()?.isKinematic == true)
        {
            state += " kinematic";
        }
        MapMarker marker = o.GetComponent<MapMarker>();
        if (marker != null)
        {
            state += marker.isActive ? " on the map" : " off the map";
        }
        if (o.GetComponent<Canvas>()?.enabled == false)
        {
            state += " canvas off";
        }
        // For the wash parts that Scenes builds, a brush with IXDEVEL_AutoMoveAndRotate enabled
        // and no Animator reads " turning", and an object whose Animator is disabled reads "
        // animator off".
        if (o.GetComponent<IXDEVEL_AutoMoveAndRotate>()?.enabled == true || o.GetComponent<Animator>()?.enabled == false)
        {
            state += o.GetComponent<Animator>() != null ? " animator off" : " turning";
        }
        if (o.GetComponent<Animator>()?.GetBool("Walk") == true)
        {
            state += " walking";
        }
        // Positions are shown for the car, for tags beginning with Civilian (both "Civilian Male"
        // and "Civilian Female"), and for the MoveTarget object.
        if (o.tag == "Player" || o.tag.StartsWith("Civilian") || o.GetComponent<MoveTarget>() != null)
        {
            state += " at " + o.transform.position;
        }
        if (o.GetComponent<IXDEVEL_ArrowDirection>() != null)
        {
            // Only the yaw is shown, rounded to whole degrees: 89.6 prints as 90.
            state += " facing " + o.transform.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture) + " degrees";
        }
        MapCanvasController map = o.GetComponent<MapCanvasController>();
        if (map?.playerTransform != null)
        {
            state += " follows " + map.playerTransform.gameObject.name;
        }
        return state;
    }
}
