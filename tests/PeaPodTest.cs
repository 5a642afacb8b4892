/*
 * Sets up a GestorePisello with three Pisello peas in a row. Touching a pea, or sliding onto it,
 * must press it: swap its sprite, pop, vibrate 7 and fly its bullet up its trajectory. Once every
 * pea is pressed and the last bullet has landed, all of them must rise again with their bullets
 * hidden and reset.
 */
using UnityEngine;
using Xunit;

public class PeaPodTest
{
    [Fact]
    public void PeaPod()
    {
        Scena.Nuova();
        var gp = Scena.Oggetto<GestorePisello>("baccello");
        Sprite su = new Sprite(), giu = new Sprite();
        var ps = gp.piselli = new Pisello[3];
        for (int i = 0; i < 3; i++)
        {
            var p = ps[i] = Scena.Oggetto<Pisello>("pisello", new Vector3(i - 1, 0));
            p.gameObject.AddComponent<SpriteRenderer>(); p.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
            p.spriteAlzato = su; p.spritePremuto = giu; p.gestorePisello = gp; p.suono = Scena.Clip("pop"); p.velocitaBullet = 0.2f;
            // Each bullet's trajectory ends 4 units above its pea.
            p.curvaAnimazione = Scena.Lineare(); p.traiettoriaBullet = Scena.Punto(new Vector3(i - 1, 4));
            p.startPositionBullet = Scena.Punto(p.transform.position); p.piselloBullet = Scena.Punto(p.transform.position);
        }
        Host.Step();
        var b = ps[0].piselloBullet;
        Scena.Tocca(0, new Vector3(-1, 0)); Host.Step(2);
        Assert.True(ps[0].premuto && b.position.y > 0 && ps[0].GetComponent<SpriteRenderer>().sprite == giu);
        Assert.Equal("pop", Scena.Suona());
        // Sliding the same finger from the first pea onto the middle one must press it too. After
        // 0.3 s the first bullet has reached y 4.
        Scena.Tocca(0, new Vector3(-0.5f, 0)); Host.Step(); Scena.Tocca(0, Vector3.zero); Host.StepSeconds(0.3f);
        Assert.True(ps[1].premuto);
        Assert.Equal(4, b.position.y, 3);
        Assert.Equal(new long[] { 7, 7 }, Host.Vibrations);
        Host.Lift(0); Host.Step();
        // A second finger presses the last pea, making three vibrations in all.
        Scena.Tocca(1, new Vector3(1, 0)); Host.Step(); Host.Lift(1); Host.Step();
        Assert.Equal(3, Host.Vibrations.Count);
        Assert.True(ps[2].premuto && ps[2].piselloBullet.position.y > 0);   // they rise once the last bullet has landed
        Host.StepSeconds(0.2f);
        Assert.All(ps, x => Assert.True(!x.premuto && x.GetComponent<SpriteRenderer>().sprite == su && !x.piselloBullet.gameObject.activeSelf));
        // The first bullet must be back at its start height of 0.
        Assert.Equal(0, b.position.y);
        for (int i = 0; i < 3; i++)                                          // second round: every bullet flies from its start
        {
            Scena.Tocca(0, ps[i].transform.position); Host.Step(3); Host.Lift(0);
            // In the second round, each bullet must be partway up (y between 0.5 and 1.5) three
            // frames after its press.
            Assert.InRange(ps[i].piselloBullet.position.y, 0.5f, 1.5f);
            Host.StepSeconds(0.3f);
        }
    }
}
