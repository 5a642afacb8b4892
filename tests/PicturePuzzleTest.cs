/*
 * Runs a Puzzle of four draggable pieces. It starts with the picture whole, then scatters the
 * pieces. A piece released within sogliaIncastro of its own socket snaps in and is locked there.
 * With all four placed, the win sound and shutter play, the placed flags clear and the next
 * picture is shown whole.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PicturePuzzleTest
{
    /// <summary>
    /// Presses at da, drags to a and holds for 15 frames, then lifts and waits 8 frames for the
    /// snap animation.
    /// </summary>
    static void Porta(Vector3 da, Vector3 a) { Scena.Tocca(0, da); Host.Step(); Scena.Tocca(0, a); Host.Step(15); Host.Lift(0); Host.Step(8); }

    // Picture n shown whole: its sprites, the grid's angle, every piece in its socket, input off.
    static void Intero(Puzzle z, int n)
    {
        Assert.Equal(new[] { z.spritePuzzle_1, z.spritePuzzle_2, z.spritePuzzle_3, z.spritePuzzle_4 }[n], z.pezzi.Select(p => p.GetComponent<SpriteRenderer>().sprite));
        // The grid angle for pictures 0 to 3 is 0, 270, 90 and 180.
        Assert.Equal(new[] { 0, 270, 90, 180 }[n], z.griglia.localEulerAngles.z, 2);
        Assert.Equal(z.incavi.Select(t => t.position), z.pezzi.Select(t => t.position));
        Assert.True(z.triggerOverlay.activeSelf);
    }

    [Fact]
    public void PicturePuzzle()
    {
        Scena.Nuova();
        var z = Scena.Oggetto<Puzzle>("Puzzle");
        z.sogliaIncastro = 0.5f; z.curvaIncastro = Scena.Lineare();
        Sprite[] S() => Enumerable.Range(0, 4).Select(i => new Sprite()).ToArray();
        z.spritePuzzle_1 = S(); z.spritePuzzle_2 = S(); z.spritePuzzle_3 = S(); z.spritePuzzle_4 = S();
        z.griglia = Scena.Punto(); z.flash = z.gameObject.AddComponent<SpriteRenderer>(); z.triggerOverlay = new GameObject();
        z.suonoPezzoMesso = Scena.Clip("messo"); z.suonoVittoria = Scena.Clip("vittoria"); z.suonoOtturatore = Scena.Clip("flash");
        z.pezzi = new Transform[4]; z.incavi = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            var g = new GameObject("pezzo"); g.AddComponent<SpriteRenderer>(); g.AddComponent<MeshCollider>();
            int k = i; var t = g.AddComponent<Touchable>();
            t.onPress.AddListener(x => z.PezzoSelezionato(k)); t.onKeep.AddListener(z.OnDrag); t.onRelease.AddListener(z.OnRelease);
            z.pezzi[i] = g.transform; g.transform.position = new Vector3(i * 1.5f - 2.25f, -3);
            // Lays the sockets out in a 2 by 2 grid: (−0.5, 1), (0.5, 1), (−0.5, 2) and (0.5, 2).
            z.incavi[i] = Scena.Punto(new Vector3(i % 2 - 0.5f, i / 2 + 1f));
        }
        Host.Step();
        Intero(z, z.numPuzzle);
        Host.StepSeconds(2.4f);
        Assert.False(z.triggerOverlay.activeSelf);
        // The scattered positions are compared sorted by x, since the order they are handed out in
        // is random.
        Assert.Equal(z.posizioniCasuali.OrderBy(v => v.x), z.pezzi.Select(p => p.position).OrderBy(v => v.x));
        Porta(z.pezzi[1].position, new Vector3(2, 0)); // far from its own socket: stays loose
        Assert.False(z.pezziMessi[1]);
        for (int i = 0; i < 4; i++)
        {
            // The offset (0.2, 0.1) is about 0.22 long, inside the 0.5 snap threshold.
            Porta(z.pezzi[i].position, z.incavi[i].position + new Vector3(0.2f, 0.1f));
            Assert.Equal(z.incavi[i].position, z.pezzi[i].position);
            if (i > 0) continue;
            Assert.Equal("messo", Scena.Suona());
            Porta(z.incavi[0].position, new Vector3(2, -1)); // placed: can't be picked
            Assert.Equal(z.incavi[0].position, z.pezzi[0].position);
        }
        // With numPuzzle at 3, the picture expected after the win is picture 0.
        z.numPuzzle = 3;
        Host.StepSeconds(0.65f);
        Assert.Equal("vittoria", Scena.Suona());
        Host.StepSeconds(1);
        Assert.Equal("flash", Scena.Suona());
        Assert.DoesNotContain(true, z.pezziMessi);
        Intero(z, 0);
    }
}
