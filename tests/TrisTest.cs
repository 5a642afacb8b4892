/*
 * Drives a tic-tac-toe controller with scripted clicks and checks its board array, mark fade-ins,
 * sounds and vibrations. The Tris helper builds a new scene. It gives the controller three
 * colours, four clips and hidden image objects for nine X marks, nine O marks and eight win lines.
 * It then steps once, so the controller has started before the first click.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrisTest
{
    static TrisController Tris()
    {
        Scena.Nuova();
        var t = Scena.Oggetto<TrisController>("Tris");
        t.colori = new[] { Color.white, new Color(0, 0, 1), new Color(1, 0, 0) };
        t.suoni = Scena.Clips("tris", 4);
        // Each mark starts inactive with its own Image, so the tests can read both activeSelf and
        // the alpha of the fade.
        GameObject Segno() { var g = new GameObject("segno", typeof(RectTransform)); g.AddComponent<Image>(); g.SetActive(false); return g; }
        t.xObj = new GameObject[9]; t.oObj = new GameObject[9]; t.lineeVittoria = new GameObject[8];
        for (int i = 0; i < 9; i++) { t.xObj[i] = Segno(); t.oObj[i] = Segno(); }
        for (int i = 0; i < 8; i++) t.lineeVittoria[i] = Segno();
        Host.Step();
        return t;
    }

    [Fact]
    public void TicTacToe()
    {
        var t = Tris();
        // Cell 3 is given an X (value 1) directly, so the click on 4 makes a 3-4 threat that the O
        // must block at 5.
        t.matrice[3] = 1;
        t.CliccaHotspot(4);
        Assert.True(t.xObj[4].activeSelf);
        Assert.Equal(0f, t.xObj[4].GetComponent<Image>().color.a);
        Assert.Equal("tris3", Scena.Suona());
        t.CliccaHotspot(0);                               // ignored while the X fades in
        Host.StepSeconds(1.2f);
        Assert.Equal(1f, t.xObj[4].GetComponent<Image>().color.a);
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 2, 0, 0, 0 }, t.matrice);   // the O blocks 3-4
        Assert.Equal(1f, t.oObj[5].GetComponent<Image>().color.a);

        t.CliccaHotspot(5);                               // taken: ignored
        t.CliccaHotspot(0); Host.StepSeconds(1.2f);       // the O blocks 0-3
        Assert.Equal(2, t.matrice[6]);
        t.CliccaHotspot(8);                               // 0-4-8 wins
        Host.Step();
        Assert.True(t.lineeVittoria[6].activeSelf);
        Assert.Equal("tris0", Scena.Suona(1));
        Host.StepSeconds(0.5f);
        Assert.Equal(1, t.matrice[8]);
        Host.StepSeconds(0.5f);
        Assert.Equal(new int[9], t.matrice);
        Assert.False(t.lineeVittoria[6].activeSelf || t.xObj[4].activeSelf);
        // Three vibrations of 7 match the three accepted X moves at 4, 0 and 8. The clicks on 0
        // during the fade and on the taken cell 5 add none.
        Assert.Equal(new long[] { 7, 7, 7 }, Host.Vibrations);
    }

    [Fact]
    public void FullBoardWithNoLineIsADrawAndClearsAtOnce()
    {
        var t = Tris();
        // X holds 0, 2, 3 and 7, and O holds 1, 4, 5 and 6. Filling 8 with X completes no row,
        // column or diagonal, so it is a draw.
        t.matrice = new[] { 1, 2, 1, 1, 2, 2, 2, 1, 0 };
        t.CliccaHotspot(8);
        Assert.Equal(new int[9], t.matrice);
        Assert.Equal("tris1", Scena.Suona(1));
        // A second later the board is still empty, so the O makes no move on the cleared board.
        Host.StepSeconds(1);
        Assert.Equal(new int[9], t.matrice); // the player still moves first
    }
}
