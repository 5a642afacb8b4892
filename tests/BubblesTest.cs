/*
 * Drives one Bolla through its cycle: idle pulsing of scale, popping on touch with sound and a
 * disabled collider, and dissolving through the _Threshold material property. It then respawns at
 * y -6 with a random x within ±2.5 and the threshold reset. Further touches are ignored while the
 * bubble dissolves, and a finger sliding onto it also pops it.
 */
using UnityEngine;
using Xunit;

public class BubblesTest
{
    [Fact]
    public void Bubbles()
    {
        Scena.Nuova();
        var g = new GameObject("Bolla");
        var sr = g.AddComponent<SpriteRenderer>(); var col = g.AddComponent<CircleCollider2D>();
        var b = g.AddComponent<Bolla>();
        b.velocitaAnimazione = 3; b.tempoAnimazione = 0.5f; b.suoni = Scena.Clips("pop", 2);
        float min = 9, max = 0;
        for (int i = 0; i < 150; i++) { Host.Step(); min = Mathf.Min(min, g.transform.localScale.x); max = Mathf.Max(max, g.transform.localScale.x); }
        // With the default scale of 1, the pulse stays within roughly 0.9 to 1.1 over 150 frames.
        Assert.InRange(min, 0.9f, 0.91f); Assert.InRange(max, 1.09f, 1.1f);
        Scena.Tocca(0, new Vector3(0.1f, 0, 0)); Host.Step();
        Assert.True(Scena.Suona().StartsWith("pop") && !col.enabled);
        for (int i = 0; i < 20; i++) { Scena.Tocca(0, new Vector3(0.1f * (i % 2), 0, 0)); Host.Step(); } // ignored while dissolving
        var pb = new MaterialPropertyBlock(); sr.GetPropertyBlock(pb);
        Assert.InRange(pb.GetFloat("_Threshold"), 0.5f, 1);
        Host.Lift(0); Host.StepSeconds(0.3f);
        var p = g.transform.position;
        // After respawning, y must be exactly -6 and the collider must be enabled again.
        Assert.True(p.y == -6 && p.x >= -2.5f && p.x <= 2.5f && col.enabled);
        Host.Step(); sr.GetPropertyBlock(pb); Assert.Equal(0f, pb.GetFloat("_Threshold"));
        Scena.Tocca(0, p + new Vector3(3, 3, 0)); Host.Step(); // a finger sliding onto it pops it too
        Scena.Tocca(0, p); Host.Step();
        Assert.False(col.enabled);
        // Only two vibrations are recorded, one per pop, so the touches during dissolving add
        // none.
        Assert.Equal(new long[] { 13, 13 }, Host.Vibrations);
    }
}
