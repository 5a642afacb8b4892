/*
 * Tests for the Balloons pump. A helper builds a fresh scene with a pump button at (0,-2) that
 * calls ToccaPompa on press and LasciaPompa on release, plus a balloon mesh with three blend
 * shapes, particles, two colours, two sounds and a score text. Inflation is read as the
 * blend-shape weight at numPalloncino. The tests check that holding the pump inflates and
 * releasing deflates, that a full balloon pops once with sound, particles, score and vibration,
 * and that detaching balloons shows both colours.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BalloonPumpTest
{
	/// <summary>
	/// The helper ends with a touch on the pump and no lift, so each test starts with the pump
	/// already held. The pressione argument becomes velocitaPressionePompa.
	/// </summary>
	static Balloons B(float pressione = 10)
	{
		Scena.Nuova();
		var b = Scena.Oggetto<Balloons>("Balloons");
		b.velocitaPressionePompa = pressione; var t = Scena.Tasto(0, -2);
		t.onPress.AddListener(x => b.ToccaPompa()); t.onRelease.AddListener(x => b.LasciaPompa());
		b.meshPompa = t.gameObject.AddComponent<SkinnedMeshRenderer>();
		var m = b.meshPalloncino = Scena.Oggetto<SkinnedMeshRenderer>("pallone");
		m.sharedMesh = new Mesh(); m.sharedMaterial = new Material((Shader)null);
		// Three shapes named a, b and c each get one frame at weight 100, and numPalloncino
		// selects among them in W.
		foreach (var n in "abc") m.sharedMesh.AddBlendShapeFrame("" + n, 100, null, null, null);
		b.particelle = Scena.Oggetto<ParticleSystem>("p");
		b.colori = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
		b.suonoPompa = Scena.Clip("pompa"); b.suonoEsplosione = Scena.Clip("boom");
		b.scrittaPunti = Scena.Oggetto<TextMesh>("n");
		Host.Step();
		Scena.Tocca(0, 0, -2); Host.Step();
		return b;
	}

	static float W(Balloons b) => b.meshPalloncino.GetBlendShapeWeight(b.numPalloncino);

	[Fact]
	public void BalloonPump()
	{
		var b = B();
		Assert.Equal("pompa", Scena.Suona());
		Host.StepSeconds(1);
		float w = W(b);
		Assert.True(w > 0.5f);
		Host.Lift(0); Host.StepSeconds(1);
		Assert.True(W(b) < w);
		Scena.Tocca(0, 0, -2);
		// Pumping goes on until the score text is set, capped at 600 frames so a balloon that
		// never pops fails the assertion instead of looping forever.
		for (int i = 0; i < 600 && b.scrittaPunti.text == null; i++) Host.Step();
		Assert.True(b.scrittaPunti.text == "1" && Scena.Suona(1) == "boom" && b.particelle.isPlaying && W(b) < 5);
		Assert.Equal(new long[] { 4, 4, 15 }, Host.Vibrations);
		// Calling GonfiaPalloncino by hand right after a pop must add exactly one point, taking
		// the score from 1 to 2.
		b.GonfiaPalloncino(); Host.Step();
		Assert.Equal("2", b.scrittaPunti.text); // one pop, not two
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShortPressOrFullPumpDoNotInflate()
	{
		var b = B(100);
		// With pressione 100, a press of only 0.06 s must leave the weight at exactly 0.
		Host.StepSeconds(0.06f); Host.Lift(0); Host.Step(2);
		Assert.Equal(0, W(b));
		Scena.Tocca(0, 0, -2); Host.StepSeconds(1.5f);
		float w = W(b);
		Host.StepSeconds(1);
		Assert.True(W(b) < w);
	}

	[Fact]
	public void EveryColourAndShapeComesUp()
	{
		var b = B();
		var visti = new HashSet<Color>();
		// visti is a set, so twelve detaches must produce exactly the two distinct material
		// colours given in colori.
		for (int i = 0; i < 12; i++) { b.StaccaPalloncino(); visti.Add(b.meshPalloncino.sharedMaterial.color); }
		Assert.Equal(2, visti.Count);
	}
}
