/*
 * Checks the normal-run screen end to end: each test starts the app through Headset, feeds it
 * gesture strings such as "focus Liquid" or "wait 62", then asks which named objects are shown and
 * what the console printed. All helpers share the engine's one scene, so every frame they step,
 * Blinks included, also moves game time forward for the checks after it.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// One class, so that the tests never run in parallel over the engine's shared scene. Each starts the
/// app as the program does and drives it with the headset's gestures and frames of game time.
/// </summary>
public class NormalRunTests
{
    /// <summary>
    /// Runs the liquid chain to its end: the chain test below finds every effect and the gas button
    /// shown 0.2 + 0.05 + 60 + 1.2 = 61.45 s after the release, so 62 s leaves a margin.
    /// </summary>
    static readonly string[] LiquidChain = { "focus Liquid", "release Liquid", "unfocus Liquid", "wait 62" };
    /// <summary>
    /// Collects console lines, where AudioSource prints "[audio] clip" and Debug.LogError prints
    /// "[error] ..."; xunit builds a new instance for each test, so each test reads only its own
    /// output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public NormalRunTests() => Console.SetOut(output);

    /// <summary>
    /// Starts the app in the test method itself, not the constructor: there the engine's
    /// SynchronizationContext replaces the one xunit puts in place for the method and restores after it.
    /// </summary>
    static void Start(params string[] gestures)
    {
        Headset.Start();
        Do(gestures);
    }

    static void Do(params string[] gestures) => Array.ForEach(gestures, Headset.Gesture);

    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden window counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name).activeInHierarchy;

    static bool Blinks(string image)
    {
        // Sixty frames of 0.02 s make 1.2 s of game time; the query is lazy, and its frames run
        // when Distinct counts it.
        var states = Enumerable.Range(0, 60).Select(_ =>
        {
            Engine.Frame(Engine.FrameSeconds);
            // Uses activeSelf, so an image that toggles still counts as blinking when its parent
            // is hidden.
            return GameObject.Find(image).activeSelf;
        });
        return states.Distinct().Count() > 1;
    }

    [Fact]
    public void StartShowsModelAAndABlinkingLiquidButton()
    {
        Start();
        Assert.True(Shown("TypeOfModelA") && Shown("eyht_MR_effect") && Shown("Liquid"));
        Assert.False(Shown("TypeOfModelB") || Shown("Gas"));
        Assert.True(Blinks("YetiHighLight"));
    }

    [Fact]
    public void HoverSelectsAndStopsTheBlinkUntilLeft()
    {
        Start("focus Return");
        Assert.True(Shown("ReturnSelect") && !Shown("ReturnNoSelect"));
        Do("unfocus Return", "focus Liquid");
        Assert.True(!Shown("ReturnSelect") && Shown("ReturnNoSelect") && Shown("YetiSelect"));
        Assert.False(Blinks("YetiHighLight"));
        Do("unfocus Liquid");
        Assert.False(Shown("YetiSelect"));
        Assert.True(Blinks("YetiHighLight"));
    }

    [Fact]
    public void LiquidRunsItsChainThenOffersGas()
    {
        Start("touch Liquid", "untouch Liquid", "wait 0.2");
        Assert.Contains("[audio] ButtonPress\n[audio] ButtonUnpress\n", output.ToString());
        Assert.False(Shown("tx1"));
        Do("wait 0.05");
        Assert.True(Shown("tx1") && !Shown("tx2") && !Shown("Liquid"));
        Assert.Contains("液体按钮点击了", output.ToString());
        Do("wait 60");
        Assert.False(Shown("tx13") || Shown("Gas"));
        Do("wait 1.2");
        Assert.All(Enumerable.Range(1, 13), i => Assert.True(Shown("tx" + i)));
        Assert.True(Shown("Gas") && Blinks("QitiHighLight"));
    }

    [Fact]
    public void GasShowsItsEffectsInTurnAndHidesItsButton()
    {
        Start(LiquidChain);
        Do("focus Gas");
        Assert.True(Shown("QitiSelect"));
        Assert.False(Blinks("QitiHighLight"));
        Do("release Gas", "wait 0.25");
        Assert.True(Shown("tx16") && !Shown("tx14") && !Shown("Gas"));
        Do("wait 1.1");
        Assert.True(Shown("tx14") && !Shown("tx15"));
        Do("wait 2");
        Assert.True(Shown("tx15"));
    }

    [Fact]
    public void ReturnHidesTheScreenAndResetsTheScene()
    {
        Start("focus Return", "release Return", "wait 0.25");
        Assert.True(!Shown("NormalRun") && Shown("DeviceRun") && Shown("TypeOfModelB"));
        Assert.False(Shown("TypeOfModelA") || Shown("eyht_MR_effect"));
        Assert.False(Blinks("YetiHighLight"));
        GameObject.Find("Liquid").GetComponent<Interactable>().SetFocus(true);
        // Checks activeSelf because the hidden window would make activeInHierarchy false anyway;
        // after return, focus must no longer reach the button's images.
        Assert.False(GameObject.Find("YetiSelect").activeSelf);
    }

    [Fact]
    public void ReturnInTheChainsLastSecondLeavesNoEffectOrGas()
    {
        // Return comes at 60.6 s, before the chain's end near 61.45 s; two seconds later, nothing
        // the chain still had pending may have appeared.
        Start("focus Liquid", "release Liquid", "unfocus Liquid", "wait 60.6", "focus Return", "release Return", "wait 2");
        Assert.All(Enumerable.Range(1, 16), i => Assert.False(Shown("tx" + i)));
        Assert.False(GameObject.Find("Gas").activeSelf || Blinks("QitiHighLight"));
    }

    [Fact]
    public void ReleaseWithNeitherFocusNorTouchIsIgnored()
    {
        Start("release Return", "release Liquid", "wait 0.3");
        Assert.True(Shown("NormalRun") && Shown("Liquid") && !Shown("tx1"));
        Do(LiquidChain);
        Do("release Gas", "wait 0.3");
        Assert.True(Shown("Gas") && !Shown("tx16"));
        // Counts occurrences: a text with one ButtonUnpress splits into two parts, so only the
        // focused release in LiquidChain may play the unpress clip.
        Assert.Equal(1, output.ToString().Split("ButtonUnpress").Length - 1);
    }
}
