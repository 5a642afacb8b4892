/*
 * Tests GestoreSuoni's channel playback and Controller's vibration, then the sound and vibration
 * from two collision components. Play's arguments after the clip are pitch, random pitch spread,
 * volume and channel, as the asserted pitch range, volume and channel show. With waitForComplete,
 * a busy channel keeps its clip. Urto builds a fresh scene for each case, so the hit speed is set
 * by v alone.
 */
using System;
using UnityEngine;
using Xunit;

public class SoundTest
{
    [Fact]
    public void SoundAndVibration()
    {
        Scena.Nuova();
        AudioClip a = Scena.Clip("a"), b = Scena.Clip("b");
        var s = Singleton<GestoreSuoni>.Instance;
        Assert.Same(Scena.Suoni, s);
        // Pitch 1, spread 0.1, volume 0.5 on channel 1, so channel 0 stays silent.
        s.Play(a, 1, 0.1f, 0.5f, 1);
        Assert.Equal("a", Scena.Suona(1));
        Assert.Null(Scena.Suona(0));
        Assert.Equal(0.5f, s.canali[1].volume);
        // Channel 1 is still playing a, so with waitForComplete b is not started.
        s.Play(b, channel: 1, waitForComplete: true);
        Assert.Equal("a", Scena.Suona(1));
        Controller.Instance.Vibra(40);
        Assert.Equal(new long[] { 40 }, Host.Vibrations);
        Assert.Contains(Host.PhoneCalls, c => c.Target == "vibrator" && c.Method == "vibrate");
    }

    [Fact]
    public void PitchSpreadsWithinRandomPitchAndWaitOnlySkipsABusyChannel()
    {
        Scena.Nuova();
        var s = Scena.Suoni;
        float lo = 9, hi = 0;
        // Thirty draws at pitch 2 with spread 0.3 must reach near both ends: lowest between 1.7
        // and 1.9, highest between 2.1 and 2.3.
        for (int i = 0; i < 30; i++) { s.Play(Scena.Clip("p"), 2, 0.3f); lo = Math.Min(lo, s.canali[0].pitch); hi = Math.Max(hi, s.canali[0].pitch); }
        Assert.InRange(lo, 1.7f, 1.9f);
        Assert.InRange(hi, 2.1f, 2.3f);
        s.Play(Scena.Clip("b"));
        Assert.Equal("b", Scena.Suona());
        // The clip lasts 0.5 s, so after 0.6 s channel 0 is free and the waiting play goes ahead.
        Host.StepSeconds(0.6f);
        s.Play(Scena.Clip("c"), waitForComplete: true);
        Assert.Equal("c", Scena.Suona());
    }

    static T Urto<T>(float v, Action<T> set) where T : Component
    {
        Scena.Nuova();
        var t = Scena.Oggetto<T>("muro");
        t.gameObject.AddComponent<BoxCollider>();
        set(t);
        // The wall's unit box spans x -0.5 to 0.5 and the ball's spans -1.7 to -0.7, leaving a 0.2
        // gap.
        var rb = Scena.Oggetto<Rigidbody>("palla", new Vector3(-1.2f, 0, 0));
        rb.gameObject.AddComponent<BoxCollider>();
        rb.useGravity = false;
        rb.velocity = new Vector3(v, 0, 0);
        Host.Step(10);
        return t;
    }

    [Fact]
    public void CollisionSounds()
    {
        Urto<Rumore3D>(3, r => { r.suoni = Scena.Clips("r", 2); r.sogliaRumore = 2; });
        Assert.StartsWith("r", Scena.Suona());
        // At speed 3 with sogliaRumore 2, Rumore3D is expected at 0.6 volume and one vibration of
        // 7; SuonoOnCollision at speed 10 is expected at full volume and a vibration of 3.
        Assert.Equal(0.6f, Scena.Suoni.canali[0].volume, 4);
        Assert.Equal(new long[] { 7 }, Host.Vibrations);
        Urto<SuonoOnCollision>(10, r => { r.suoni = Scena.Clips("s", 1); r.sogliaRumore = 2; });
        Assert.Equal("s0", Scena.Suona());
        Assert.Equal(1f, Scena.Suoni.canali[0].volume, 4);
        Assert.Equal(new long[] { 3 }, Host.Vibrations);
    }

    [Fact]
    public void SlowHitsAreSilentAndVibrationCanBeSwitchedOff()
    {
        void Ok(string clip) { Assert.Equal(clip, Scena.Suona()); Assert.Empty(Host.Vibrations); }
        // Speed 1.5 is under sogliaRumore 2, so neither component plays or vibrates.
        Urto<Rumore3D>(1.5f, r => { r.suoni = Scena.Clips("r", 1); r.sogliaRumore = 2; }); Ok(null);
        Urto<SuonoOnCollision>(1.5f, r => { r.suoni = Scena.Clips("s", 1); r.sogliaRumore = 2; }); Ok(null);
        // noVibrazione on Rumore3D and vibrazione 0 on SuonoOnCollision each keep the sound but
        // drop the vibration.
        Urto<Rumore3D>(3, r => { r.suoni = Scena.Clips("r", 1); r.sogliaRumore = 2; r.noVibrazione = true; }); Ok("r0");
        Urto<SuonoOnCollision>(3, r => { r.suoni = Scena.Clips("s", 1); r.sogliaRumore = 2; r.vibrazione = 0; }); Ok("s0");
    }
}
