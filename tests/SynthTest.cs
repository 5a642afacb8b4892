/*
 * Touches nine fingers across a Synth, one per speaker and rectangle, and checks pitch, volume and
 * rectangle height while they are held and as they fade after release.
 */
using UnityEngine;
using Xunit;

public class SynthTest
{
    [Fact]
    public void Synth()
    {
        Scena.Nuova();
        var s = Scena.Oggetto<Synth>("Synth");
        s.speaker = new AudioSource[9]; s.rettangoli = new RectTransform[9];
        for (int i = 0; i < 9; i++)
        {
            s.speaker[i] = s.gameObject.AddComponent<AudioSource>();
            (s.rettangoli[i] = (RectTransform)new GameObject("r", typeof(RectTransform)).transform).sizeDelta = Vector2.zero;
        }
        s.velocitaFadeIn = s.velocitaFadeInRettangoli = 0.5f; s.velocitaFadeOut = 1; s.velocitaFadeOutRettangoli = 600;
        Host.Step();
        int[] scala = { 0, 2, 4, 5, 7, 9, 11, 12, 14 };
        // Finger c is at x = c × 135 + 67 (67 for c 0, 1012 for c 7), except finger 8 at 1080, and
        // at y = 192 × (c + 1).
        for (int c = 0; c < 9; c++) Host.Touch(c, new Vector2(c == 8 ? 1080 : c * 135 + 67, 192 * (c + 1)));
        Host.Step(20);
        for (int c = 0; c < 9; c++)
        {
            // Pitch follows the scale step as 2^((step - 4) / 12): step 0 gives about 0.794 and
            // step 7 about 1.189.
            Assert.Equal(Mathf.Pow(2, (scala[c] - 4) / 12f), s.speaker[c].pitch, 4);
            Assert.Equal(0.15f + c * 0.1f, s.speaker[c].volume, 3);
            // Rectangle c must lie within 30 below 100 + 100 × (c + 1), that is 170 to 200 for c
            // 0.
            Assert.InRange(s.rettangoli[c].sizeDelta.y, 100 + 100 * (c + 1) - 30, 100 + 100 * (c + 1));
        }
        for (int c = 1; c < 9; c++) Host.Lift(c);
        Host.Step(80);
        // After 80 steps the released rectangles are down to 0, while held finger 0 keeps its
        // rectangle above 100.
        Assert.True(s.rettangoli[0].sizeDelta.y > 100);
        Assert.True(s.rettangoli[4].sizeDelta.y <= 0);
        Host.Lift(0); Host.Step(80);
        Assert.True(s.speaker[0].volume <= 0 && s.rettangoli[0].sizeDelta.y <= 0);
    }
}
