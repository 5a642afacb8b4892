/*
 * Drives an InterruttoreRompitratta switch with drags between an on button at y 1 and an off
 * button at y −1. Only a drag that ends on the opposite position flips it. Each flip must update
 * the material colour, play the click, vibrate 8 and count up in the text. While off, the
 * crickets' volume rises; turning it on silences them.
 */
using UnityEngine;
using Xunit;

public class LightSwitchTest
{
	/// <summary>
	/// Presses at y0, moves to y1, then lifts, one frame each.
	/// </summary>
	static void Drag(float y0, float y1) { Scena.Tocca(0, 0, y0); Host.Step(); Scena.Tocca(0, 0, y1); Host.Step(); Host.Lift(0); Host.Step(); }

	[Fact]
	public void LightSwitch()
	{
		Scena.Nuova();
		var s = Scena.Oggetto<InterruttoreRompitratta>("Interruttore");
		s.acceso = true; s.pernoCamera = Scena.Punto(); s.pulsante = Scena.Punto();
		s.posizioneOn = Scena.Punto(0, 1); s.posizioneOff = Scena.Punto(0, -1);
		s.curvaPulsante = Scena.Lineare(); s.velocitaPulsante = 0.2f;
		s.suoni = new[] { Scena.Clip("click") }; s.materiale = new Material((Shader)null);
		s.coloreSpento = new Color(0, 0, 0); s.coloreAcceso = new Color(1, 1, 0);
		s.scrittaPunti = Scena.Oggetto<TextMesh>("n"); (s.grilli = s.gameObject.AddComponent<AudioSource>()).volume = 0;
		var on = Scena.Tasto(0, 1); var off = Scena.Tasto(0, -1);
		on.onPress.AddListener(s.OnPressOnPosition); on.onEnter.AddListener(s.OnEnterOnPosition); on.onRelease.AddListener(s.OnRelease);
		off.onPress.AddListener(s.OnPressOffPosition); off.onEnter.AddListener(s.OnEnterOffPosition); off.onRelease.AddListener(s.OnRelease);
		Host.Step();

		Drag(1, -1);
		Assert.True(!s.acceso && s.materiale.color == s.coloreSpento && s.scrittaPunti.text == "1" && Scena.Suona() == "click");
		Assert.Equal(new long[] { 8 }, Host.Vibrations);
		Host.StepSeconds(1);
		Scena.Vicino(new Vector3(0, -1), s.pulsante.position);
		// While off, the crickets' volume is expected at 0.05 after one second and near 0.1 after
		// three.
		Assert.Equal(0.05f, s.grilli.volume, 2);
		Host.StepSeconds(2);
		Assert.InRange(s.grilli.volume, 0.1f, 0.101f);

		// Drags that end away from both buttons, and one that ends on off while it is already off,
		// must leave the switch off.
		Drag(-1, 3); Drag(3, 1); Drag(1, 3); Drag(3, -1);
		Assert.False(s.acceso);
		Drag(-1, 1);
		// The second flip shows the on colour, mutes the crickets, sets the count to 2 and adds a
		// second 8 vibration.
		Assert.True(s.acceso && s.materiale.color == s.coloreAcceso && s.grilli.volume == 0 && s.scrittaPunti.text == "2" && Scena.Suona(1) == "click");
		Assert.Equal(new long[] { 8, 8 }, Host.Vibrations);
		Host.StepSeconds(0.2f);
		Scena.Vicino(new Vector3(0, 1), s.pulsante.position);
		Scena.Tocca(0, 0, 1); Host.Step(); Drag(-1, 1);          // one drag there and back: off, then on again
		Assert.True(s.acceso && s.scrittaPunti.text == "4");
		Assert.Empty(Host.Exceptions);
	}
}
