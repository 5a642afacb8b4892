/*
 * Tests small helper components. A key shortcut fires a UnityEvent, and an FPS label sets the
 * target frame rate and refreshes its text on an interval. A logger holds back repeated error
 * messages for a while, and a menu shows only the items whose height lies between two bounds. A
 * suggestion panel sends its text and thanks the user. Errori is used to capture what the logger
 * prints, so each log test can check whether a call printed anything at all.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UtilitiesTest
{
    // What Debug.LogError wrote while a runs.
    internal static string Errori(Action a)
    {
        // Console.Error is redirected and the old writer kept, so the finally block can restore it
        // even when the action throws.
        var w = new StringWriter(); TextWriter old = Console.Error;
        Console.SetError(w);
        try { a(); } finally { Console.SetError(old); }
        return w.ToString();
    }

    [Fact]
    public void KeyboardShortcut()
    {
        Scena.Nuova();
        var k = Scena.Oggetto<InputFromKeyboard>("k");
        int n = 0;
        k.tasto = KeyCode.B;
        k.callback = new UnityEngine.Events.UnityEvent();
        k.callback.AddListener(() => n++);
        // One call counted over the three frames after the press means a single press fires the
        // callback once.
        Host.Step(2);
        Host.PressKey(KeyCode.B);
        Host.Step(3);
        Assert.Equal(1, n);
    }

    static Text Fps(bool blocca, float freq)
    {
        Scena.Nuova();
        // The rate is set to 30 first so the test can see ShowFps overwrite it: 60 when bloccaFps
        // is on, and -1 when it is off.
        Application.targetFrameRate = 30;
        var t = Scena.Oggetto<Text>("fps");
        var f = t.gameObject.AddComponent<ShowFps>();
        f.bloccaFps = blocca; f.frequenza = freq;
        Host.Step();
        return t;
    }

    [Fact]
    public void FpsLabel()
    {
        var t = Fps(true, 0.5f);
        Assert.Equal(60, Application.targetFrameRate);
        // The label is expected to stay null for the first 20 frames and to read 59 or 60 by frame
        // 40, so its interval lies between those two points.
        Host.Step(20);
        Assert.Null(t.text);
        Host.Step(20);
        Assert.InRange(int.Parse(t.text), 59, 60);
        // Writing "x" and finding it untouched 20 frames later shows the label is only rewritten
        // at its interval, not every frame.
        t.text = "x";
        Host.Step(20);
        Assert.Equal("x", t.text);
        Host.Step(20);
        Assert.NotEqual("x", t.text);
        // With frequenza 0 the label is rewritten on the very next frame.
        t = Fps(false, 0);
        Assert.Equal(-1, Application.targetFrameRate);
        Host.Step(); t.text = "x"; Host.Step();
        Assert.NotEqual("x", t.text);
    }

    [Fact]
    public void LogHelper()
    {
        Scena.Nuova();
        // Guid suffixes make each message unique, so no earlier log call can match it.
        string a = "a" + Guid.NewGuid(), b = "b" + Guid.NewGuid();
        Assert.Contains(a, Errori(() => MyLogUtils.log_stack(a)));
        // The same message repeated at once prints nothing, but 4.1 seconds later it prints again.
        Assert.Equal("", Errori(() => MyLogUtils.log_stack(a)));
        Host.StepSeconds(4.1f);
        Assert.Contains(a, Errori(() => MyLogUtils.log_stack(a)));
        // b logged three times in one go still prints. Yet 4.1 seconds later b stays silent while
        // a, logged once at the same moment, prints again, so repeats inside the window extend
        // that message's silence.
        Assert.Contains(b, Errori(() => { MyLogUtils.log_stack(b); MyLogUtils.log_stack(b); MyLogUtils.log_stack(b); }));
        Host.StepSeconds(4.1f);
        Assert.Equal("", Errori(() => MyLogUtils.log_stack(b)));
        Assert.Contains(a, Errori(() => MyLogUtils.log_stack(a)));
    }

    [Fact]
    public void MenuPooling()
    {
        Scena.Nuova();
        var p = Scena.Oggetto<PoolingMenu>("menu");
        p.su = new GameObject("su").transform; p.su.position = new Vector3(0, 5, 0);
        p.giu = new GameObject("giu").transform; p.giu.position = new Vector3(0, -5, 0);
        // With su at y 5 and giu at y -5, items at 0 and 5 are shown and those at 6 and -6 are
        // hidden, so the top bound counts as inside.
        float[] y = { 0, 6, -6, 5 };
        p.obj = new GameObject[4];
        for (int i = 0; i < 4; i++) { p.obj[i] = new GameObject("v" + i); p.obj[i].transform.position = new Vector3(0, y[i], 0); }
        Host.Step();
        Assert.Equal(new[] { true, false, false, true }, Array.ConvertAll(p.obj, o => o.activeSelf));
        p.obj[0].transform.position = new Vector3(0, 7, 0);
        p.obj[1].transform.position = new Vector3(0, 1, 0);
        // Item 0 is moved out, item 1 is moved in, and item 3 is switched off by hand. One frame
        // later item 0 is still active, and after a second frame the states follow the new
        // heights. Item 3 stays off although it is still at y 5.
        p.obj[3].SetActive(false);
        Host.Step();
        Assert.True(p.obj[0].activeSelf);
        Host.Step();
        Assert.Equal(new[] { false, true, false, false }, Array.ConvertAll(p.obj, o => o.activeSelf));
    }

    [Fact]
    public void SuggestionPanel()
    {
        // The post goes to a dead proxy on this machine: it fails at once and never leaves it.
        System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:9");
        Scena.Nuova();
        var go = new GameObject("suggerimenti");
        var s = go.AddComponent<Suggestion>();
        // Adding the component is expected to switch its own object off at once.
        Assert.False(go.activeSelf);
        s.container = new GameObject("c");
        // A direct Update call with no text set is expected to hide the container.
        s.Update();
        Assert.False(s.container.activeSelf);
        // Woken with the script off, so it stays active and its coroutines run.
        s.enabled = false; go.SetActive(true); s.container.SetActive(true);
        s.textField = go.AddComponent<InputField>();
        s.pulsanteInvia = new GameObject("invia");
        // Null, empty and one-character texts are all expected to send nothing, because no tween
        // starts on the send button.
        foreach (string t in new[] { null, "", "a" }) { s.textField.text = t; s.SendCoroutine(); }
        Host.Step(5);
        Assert.False(LeanTween.isTweening(s.pulsanteInvia));
        s.textField.text = "ok";
        s.SendCoroutine();
        Assert.True(LeanTween.isTweening(s.pulsanteInvia));
        // Each round steps one frame and sleeps 5 ms so the failing post can finish. The loop
        // stops when the text changes or after 600 rounds, about three seconds of sleep.
        for (int i = 0; i < 600 && s.textField.text == "ok"; i++) { Host.Step(); System.Threading.Thread.Sleep(5); }
        Assert.Equal("THANK YOU!", s.textField.text);
        // The container stays visible for at least 0.9 seconds after the thank-you and is gone by
        // 1.1 seconds.
        Host.StepSeconds(0.9f);
        Assert.True(s.container.activeSelf);
        Host.StepSeconds(0.2f);
        Assert.False(s.container.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
