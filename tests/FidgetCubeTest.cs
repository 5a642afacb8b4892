/*
 * Exercises each FidgetCube part through button Touchables built with Scena.Tasto. The button
 * slides back and forth. Drags spin the sphere and the gear. The switch toggles angle and
 * colliders. The joystick sets a sound volume from its offset and ignores touches that do not
 * start on it.
 */
using UnityEngine;
using Xunit;

public class FidgetCubeTest
{
	/// <summary>
	/// Drag presses, moves by dx on both axes in the next frame, then lifts.
	/// </summary>
	static void Drag(float x, float y, float dx) { Scena.Tocca(0, x, y); Host.Step(); Scena.Tocca(0, x + dx, y + dx); Host.Step(); Host.Lift(0); Host.Step(); }

	[Fact]
	public void FidgetCube()
	{
		Scena.Nuova();
		var f = Scena.Oggetto<FidgetCube>("Cubo");
		f.coloriCasuali = new[] { new Color(1, 0, 0) }; f.materialePlastica = new Material((Shader)null);
		f.suonoBottone = Scena.Clip("bottone"); f.suonoSfera = Scena.Clip("sfera");
		var bt = Scena.Tasto(0, 4); bt.onPress.AddListener(t => f.PremiBottone(2));
		// PremiBottone's argument indexes bottoni, so only slot 2 needs a transform.
		f.bottoni = new[] { null, null, bt.transform };
		var sf = Scena.Tasto(0, 2.5f); sf.onKeep.AddListener(f.GiraSfera);
		f.sfera = sf.transform; f.sferaY = Scena.Punto(); f.velocitaRotazioneSferaX = f.velocitaRotazioneSferaY = 3000;
		f.interruttore = Scena.Punto(); f.velocitaInterruttore = 0.3f;
		f.boxColliderInterruttoreSu = Scena.Oggetto<BoxCollider>("su"); f.boxColliderInterruttoreGiu = Scena.Oggetto<BoxCollider>("giu");
		var ig = Scena.Tasto(0, 1); ig.onPress.AddListener(t => f.PrendiIngranaggio(1)); ig.onKeep.AddListener(f.GiraIngranaggio);
		f.ingranaggi = new[] { null, ig.transform }; f.velocitaIngranaggio = 3000;
		var js = Scena.Tasto(-1.5f, -2); js.onPress.AddListener(t => f.EntraJoystick()); js.onKeep.AddListener(f.KeepJoystick); js.onRelease.AddListener(t => f.LasciaJoystick());
		f.joystick = js.transform; f.centroJoystick = Scena.Punto(-1.5f, -2, 1); f.audioSourceJoystick = Scena.Oggetto<AudioSource>("a");
		Host.Step();

		Scena.Tocca(0, 0, 4); Host.Step(); Host.Lift(0);
		Assert.True(Host.Vibrations[0] == 15 && Scena.Suona() == "bottone");
		Host.StepSeconds(0.1f);
		// After 0.1 s the button is between -0.2 and -0.1 on x, and by 0.4 s it is back at 0.
		Assert.InRange(bt.transform.localPosition.x, -0.2f, -0.1f);
		f.PremiBottone(2);
		Host.StepSeconds(0.3f);
		Assert.Equal(0, bt.transform.localPosition.x, 3);
		f.PremiBottone(2);
		// Only two of the three presses add a vibration.
		Assert.Equal(2, Host.Vibrations.Count);

		Drag(0, 2.5f, 0.3f);
		Assert.True(f.sfera.eulerAngles.y > 1 && f.sferaY.eulerAngles.x > 1 && Scena.Suona(1) == "sfera");
		Drag(0, 1, 0.3f);
		Assert.True(ig.transform.eulerAngles.y > 1);

		for (int i = 0; i < 2; i++)
		{
			f.AzionaInterruttore(); Host.StepSeconds(0.4f);
			// Each toggle settles within 0.4 s, first at 100 degrees and then at 80, and the
			// enabled collider swaps.
			Assert.Equal(100 - 20 * i, f.interruttore.localEulerAngles.z, 3);
			Assert.True(f.boxColliderInterruttoreSu.enabled == (i == 0) && f.boxColliderInterruttoreGiu.enabled == (i == 1));
		}

		var v = f.audioSourceJoystick;
		Scena.Tocca(0, -1.5f, -2); Host.Step(); Scena.Tocca(0, -1.4f, -2); Host.Step();
		// A joystick offset of 0.1 from its centre gives a volume of 1/5.625.
		Assert.Equal(1 / 5.625f, v.volume, 3);
		Scena.Tocca(0, 0, -2); Host.Step();
		Assert.Equal(0, v.volume);
		Host.Lift(0); Host.Step();
		// The new touches start at x 0, -2.1 and -1.1, none on the joystick, so the volume stays
		// 0.
		for (int i = 0; i < 3; i++) { Scena.Tocca(0, i == 0 ? 0 : i - 3.1f, -2); Host.Step(); }
		Assert.Equal(0, v.volume);
		Assert.Empty(Host.Exceptions);
	}
}
