// Stand-in for the HoloLens 2 and its wearer: starts the app as Unity would, then takes one gesture a
// line from standard input, in place of gaze, air tap and finger, until the input ends.
using System;
using System.Globalization;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;

public static class Headset
{
    const string Usage = "focus|unfocus|press|release|touch|untouch Return|Liquid|Gas, wait SECONDS, or show";

    public static void Main()
    {
        Start();
        Console.WriteLine("Gestures: " + Usage);
        string line;
        while ((line = Console.ReadLine()) != null) Gesture(line);
    }

    /// <summary>A fresh scene with the GameRoot object started in it.</summary>
    public static void Start()
    {
        Engine.NewScene();
        // Unity calls Start on its own before the first frame; this stub's AddComponent calls
        // nothing, so Start runs here by hand.
        new GameObject("GameRoot").AddComponent<GameRoot>().Start();
    }

    public static void Gesture(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // This stub's Find also returns hidden objects, unlike Unity's, which finds only active
        // ones, so the next checks test activeInHierarchy.
        var button = words.Length == 2 && Array.IndexOf(new[] { "Return", "Liquid", "Gas" }, words[1]) >= 0
            ? GameObject.Find(words[1]) : null;
        if (words.Length == 1 && words[0] == "show")
            Console.WriteLine("shown: " + string.Join(" ", GameObject.Shown()));
        else if (words.Length == 2 && words[0] == "wait"
                 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0)
            Engine.Wait(seconds);
        else if (button != null && !button.activeInHierarchy)
            Console.WriteLine("? " + words[1] + " is not shown");
        else if (button == null || !Act(words[0], button.GetComponent<Interactable>(), button.GetComponent<PressableButtonHoloLens2>()))
            Console.WriteLine("? " + line + ": expected " + Usage);
    }

    static bool Act(string gesture, Interactable interactable, PressableButtonHoloLens2 pressableButton)
    {
        switch (gesture)
        {
            case "focus": interactable.SetFocus(true); return true;
            case "unfocus": interactable.SetFocus(false); return true;
            case "press": interactable.SetPress(true); return true;
            case "release": interactable.SetPress(false); return true;
            case "touch": pressableButton.BeginTouch(); return true;
            case "untouch": pressableButton.EndTouch(); return true;
            default: return false;
        }
    }
}
