/*
 * Throws darts with swipes. A helper builds a Freccette with a throw area box, the dart, target,
 * shadow, four clamp points and sounds. A swipe starting in the area, quick and long enough, sets
 * the target, and the dart lands after velocita seconds with its shadow, trail and hit sounds.
 * Swipes during a flight, or ones that are slow, short or outside the area, are ignored, and far
 * swipes are clamped.
 */
using UnityEngine;
using Xunit;

public class DartsTest
{
	/// <summary>
	/// Press at the start point, step, optionally wait attesa seconds, then move and lift in the
	/// same frame.
	/// </summary>
	static void Swipe(float x0, float y0, float x, float y, float attesa = 0)
	{
		Scena.Tocca(0, x0, y0); Host.Step(); Host.StepSeconds(attesa);
		Scena.Tocca(0, x, y); Host.Lift(0); Host.Step();
	}

	static Freccette F()
	{
		Scena.Nuova(false);
		var f = Scena.Oggetto<Freccette>("Freccette");
		f.teleCamera = Scena.Cam; f.velocita = 0.5f; f.curvaY = Scena.Lineare();
		// The area spans x -2.5 to 2.5 and y -5 to -2 on layer 8, which is the only layer in
		// layerMask.
		var area = Scena.Oggetto<BoxCollider>("area", new Vector3(0, -3.5f)); area.size = new Vector3(5, 3, 1); area.gameObject.layer = 8; f.layerMask = 1 << 8;
		f.freccetta = Scena.Punto(0, -4, -5).gameObject; f.target = Scena.Punto(0, 0, 5); f.ombra = new GameObject("ombra");
		f.sinistra = Scena.Punto(-3, 0); f.destra = Scena.Punto(3, 0); f.sotto = Scena.Punto(0, 1); f.sopra = Scena.Punto(0, 6);
		f.applausi = Scena.Clip("applausi"); f.lancio = Scena.Clip("lancio", 0.1f); f.conficcato = Scena.Clip("conficcato");
		f.scia = f.freccetta.AddComponent<TrailRenderer>();
		Host.Step();
		return f;
	}

	[Fact]
	public void Darts()
	{
		var f = F();
		// A rise of 2.1 moves the target to y 2.1.
		Swipe(0, -4, 0, -1.9f);
		Assert.True(Scena.Suona() == "lancio" && !f.ombra.activeSelf);
		Scena.Vicino(new Vector3(0, 2.1f, 5), f.target.position);
		// A second swipe while the dart is still flying leaves the target where it is.
		Swipe(0, -4, 1, -1);
		Scena.Vicino(new Vector3(0, 2.1f, 5), f.target.position);
		Host.StepSeconds(0.5f);
		Scena.Vicino(f.target.position, f.freccetta.transform.position);
		Assert.True(f.ombra.activeSelf && f.scia.emitting && Scena.Suona() == "conficcato" && Scena.Suona(1) == "applausi");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnlyAQuickLongSwipeFromTheAreaThrowsAndTheTargetIsClamped()
	{
		var f = F();
		// All three are ignored: one starts at y 0, outside the area, one waits 0.5 s, and one
		// rises only 0.9.
		Swipe(0, 0, 0, 2.1f); Swipe(0, -4, 0, -1.9f, 0.5f); Swipe(0, -4, 0, -3.1f);
		Scena.Vicino(new Vector3(0, 0, 5), f.target.position);
		// A swipe of (5,8) is clamped to destra x 3 and sopra y 6.
		Swipe(-2, -4, 3, 4);
		Scena.Vicino(new Vector3(3, 6, 5), f.target.position);
		Host.StepSeconds(0.6f);
		Assert.False(f.ombra.activeSelf);
		Host.StepSeconds(0.5f);
		// A clamped throw lands after more than 0.6 s and plays no applause.
		Assert.True(f.ombra.activeSelf && Scena.Suona(1) == null);
	}
}
