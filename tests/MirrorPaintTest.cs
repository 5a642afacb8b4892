/*
 * Paints on a MirrorPaint surface. Each stroke must create a trail plus a mirrored trail reflected
 * across x = 0. Touches off the surface, or beyond tocchiMassimi, must draw nothing. Undo must
 * remove the last pair and Cancella must clear them all.
 */
using UnityEngine;
using Xunit;

public class MirrorPaintTest
{
    [Fact]
    public void MirrorPaint()
    {
        Scena.Nuova();
        var m = Scena.Oggetto<MirrorPaint>("MirrorPaint");
        // The surface is 4 wide and 8 tall on layer 8, so x = 2.3 lies past its half-width of 2.
        new GameObject("superficie") { layer = 8 }.AddComponent<BoxCollider>().size = new Vector3(4, 8, 0.1f);
        m.layerMask = 1 << 8; m.tocchiMassimi = 1;
        m.prefabTocco = new GameObject("scia"); m.prefabToccoMirror = new GameObject("specchio"); m.prefabToccoMirror.AddComponent<MirrorScia>();
        m.prefabTocco.SetActive(false); m.prefabToccoMirror.SetActive(false);
        m.containerScie = Scena.Punto(); m.pulsanteUndo = new GameObject(); m.pulsanteCancella = new GameObject();
        m.pulsanteCancella.SetActive(false);
        Host.Step();
        // Touches with finger d, then moves it 0.5 to the right on the next frame.
        void Tratto(int d, float x, float y) { Scena.Tocca(d, new Vector3(x, y)); Host.Step(); Scena.Tocca(d, new Vector3(x + 0.5f, y)); Host.Step(); }
        Tratto(0, 2.3f, 1); Tratto(1, 1, 1); // off the surface; over tocchiMassimi
        Assert.Equal(0, m.containerScie.childCount);
        Host.Lift(0); Host.Lift(1); Host.Step(2);
        Tratto(0, 1, 1);
        Assert.Equal(2, m.containerScie.childCount);
        // The trail must follow the finger at x 1.5, 0.05 in front of the surface, and the mirror
        // must sit at −1.5.
        Scena.Vicino(new Vector3(1.5f, 1, -0.05f), m.sciaAttuale.transform.position);
        Scena.Vicino(new Vector3(-1.5f, 1, -0.05f), m.sciaAttualeMirror.transform.position);
        Scena.Tocca(0, new Vector3(0.5f, 3)); Host.Step();
        // Moving the finger to x 0.5 must move the mirrored trail to −0.5.
        Scena.Vicino(new Vector3(-0.5f, 3, -0.05f), m.sciaAttualeMirror.transform.position);
        Host.Lift(0); Host.Step();
        var primo = m.sciaAttuale;
        Tratto(0, -1, 1);
        Assert.True(m.containerScie.childCount == 4 && m.pulsanteCancella.activeSelf);
        m.Undo(); Host.Step();
        // Undo must remove the second stroke's pair, keep the first trail alive and hide the undo
        // button.
        Assert.True(m.containerScie.childCount == 2 && primo && !m.pulsanteUndo.activeSelf);
        m.Cancella(); Host.Step();
        Assert.Equal(0, m.containerScie.childCount);
    }
}
