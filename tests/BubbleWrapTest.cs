/*
 * Builds a GestoreBubbleWrap grid from a hand-made bubble prefab and taps it with touch helpers.
 * The test checks the staggered layout, that a held touch does not pop, and that a tap pops with
 * sound, score, broken sprite and vibration. Popping every bubble plays applause, and after
 * tempoRigenerazione all bubbles are whole again, over two full rounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BubbleWrapTest
{
	/// <summary>
	/// A tap is one frame pressed followed by one frame lifted.
	/// </summary>
	static void Tap(Vector3 w) { Scena.Tocca(0, w); Host.Step(); Host.Lift(0); Host.Step(); }

	[Fact]
	public void BubbleWrap()
	{
		Scena.Nuova();
		var g = Scena.Oggetto<GestoreBubbleWrap>("Wrap");
		g.xRighe = 3; g.yColonne = 4; g.distanzaX = g.distanzaY = 1; g.marginLeft = -2; g.marginTop = -1; g.tempoRigenerazione = 2;
		g.spriteBolleSane = new[] { new Sprite(), new Sprite() }; g.spriteBolleRotte = new[] { new Sprite(), new Sprite() };
		g.scrittaBolle = Scena.Oggetto<TextMesh>("n"); g.suoniBolla = Scena.Clips("pop", 2); g.suonoApplauso = Scena.Clip("applauso", 3);
		// The prefab sits at (99,0), well away from the grid.
		var b = Scena.Oggetto<BollaImballaggio>("bolla", new Vector3(99, 0));
		b.gestoreBolle = g; b.spriteRenderer = b.gameObject.AddComponent<SpriteRenderer>(); b.teleCamera = Scena.Cam;
		b.coll = b.gameObject.AddComponent<CircleCollider2D>();
		g.prefabBolla = b.gameObject;
		Host.Step();
		// Rows alternate between four and three bubbles, giving 11 in total. Row 0 at y -1 holds
		// indices 0–3 from x -2. Row 1 at y 0 is shifted half a step and holds 4–6 from x -1.5.
		// Row 2 holds 7–10 from x -2.
		Assert.True(g.bolle.Length == 11 && g.bolle[4].transform.position == new Vector3(-1.5f, 0) && g.bolle[7].transform.position == new Vector3(-2, 1));
		b = g.bolleImballaggio[0];
		// A touch held for two frames before lifting must not pop. The Tap that follows does.
		Scena.Tocca(0, new Vector3(-2, -1)); Host.Step(2); Host.Lift(0); Host.Step();
		Tap(new Vector3(-2, -1));
		Assert.True(b.scoppiata && g.scrittaBolle.text == "1" && Scena.Suona().StartsWith("pop"));
		Assert.Contains(b.spriteRenderer.sprite, g.spriteBolleRotte);
		Assert.Equal(new long[] { 3 }, Host.Vibrations);
		for (int k = 0; k < 2; k++)
		{
			// The first round skips bubble 0, which is already popped, and the second round taps
			// all eleven, so the score reaches 11 and then 22.
			foreach (var o in g.bolle.Skip(1 - k)) Tap(o.transform.position);
			Assert.True(g.scrittaBolle.text == "" + (11 + 11 * k) && Scena.Suona(1) == "applauso");
			Host.StepSeconds(2.1f);
			Assert.All(g.bolleImballaggio, x => { Assert.False(x.scoppiata); Assert.Contains(x.spriteRenderer.sprite, g.spriteBolleSane); });
		}
		Assert.Empty(Host.Exceptions);
	}
}
