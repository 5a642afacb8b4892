/*
 * Drives one aquarium scene through a tap, a fish's flee to the screen limits and back, and a drag
 * over the food box, checking vibration, sounds, which way each fish faces by the sign of
 * localScale.x, and that fish hold still while the food is held.
 */
using UnityEngine;
using Xunit;

public class AquariumTest
{
	static Transform T(float x, float y, int layer = 0, float s = 1)
	{
		var t = Scena.Punto(x, y); t.gameObject.layer = layer;
		// Only objects on a layer above 0 get a collider: an s by s square, 1 deep.
		if (layer > 0) t.gameObject.AddComponent<BoxCollider>().size = new Vector3(s, s, 1);
		return t;
	}

	[Fact]
	public void Aquarium()
	{
		Scena.Nuova();
		var a = Scena.Oggetto<Acquario>("Acquario");
		T(0, 1, 8, 5.6f); T(0, -4, 9);
		// The masks 1 << 8 = 256 and 1 << 9 = 512 select the glass box on layer 8 and the food box
		// on layer 9 made just above.
		a.layerMaskVetro = 1 << 8; a.layerMaskCibo = 1 << 9;
		a.ciboTrans = T(0, -3); var cibo = a.ciboTrans.gameObject.AddComponent<ParticleSystem>();
		a.ciboScatola = T(0, -4);
		a.acquarioOndoso = Scena.Oggetto<SkinnedMeshRenderer>("onde");
		a.materiali = new[] { new Material((Shader)null) };
		Transform p0 = T(-1, 1), p1 = T(1.5f, -2);
		a.pesci = new[] { p0.gameObject, p1.gameObject };
		a.pesciSkin = new[] { p0.gameObject.AddComponent<SkinnedMeshRenderer>(), p1.gameObject.AddComponent<SkinnedMeshRenderer>() };
		a.velocitaPesci = new[] { 1f, 20f };
		a.limiteDx = T(2, 0); a.limiteSx = T(-2, 0);
		a.suonoTap = Scena.Clip("tap"); a.suonoCibo = Scena.Clip("cibo");
		Host.Step();

		Scena.Tocca(0, -0.5f, 1); Host.Step(); Host.Lift(0);
		Assert.True(Host.Vibrations[0] == 7 && Scena.Suona() == "tap" && a.isFleeing[0] && !a.isFleeing[1]);
		Host.StepSeconds(1.1f);
		Assert.True(p0.position.x == -2 && p0.localScale.x > 0 && !a.isFleeing[0]);
		Host.StepSeconds(1);
		Assert.True(p0.localScale.x < 0);
		// Waits at most 90 frames for fish 0 to turn back to a positive scale.
		for (int i = 0; i < 90 && p0.localScale.x < 0; i++) Host.Step();
		Assert.Equal(2, p0.position.x, 3);
		Scena.Tocca(0, 1.5f, 1); Host.Step(); Host.Lift(0); Host.StepSeconds(1); // a fish on the right limit flees too
		Assert.False(a.isFleeing[0]);

		Scena.Tocca(0, 0, -4); Host.Step(); Scena.Tocca(0, 0.5f, -4); Host.Step(10);
		Assert.True(cibo.isPlaying);
		Assert.True(Mathf.Abs(a.ciboTrans.position.x - 0.5f) < 0.01f && Scena.Suona(1) == "cibo");
		float x = p1.position.x;
		Host.Step(30);
		Assert.Equal(x, p1.position.x);
		Assert.True(p1.localScale.x > 0 && p0.localScale.x > 0);
		Host.Lift(0); Host.Step();
		Assert.False(cibo.isPlaying);
		Host.Step(5);
		Assert.NotEqual(x, p1.position.x); // the patrol goes on
		Assert.Empty(Host.Exceptions);
	}
}
