/*
 * Drives a Spinner and its CentroSpinner through simulated touches and frame steps. A clockwise
 * drag must leave the wheel spinning with inertia and an audio volume that follows that inertia.
 * Holding the centre must brake it with strength-3 vibrations until it stops dead. Grabbing the
 * fast wheel again must take it over with no jump in angle.
 */
using UnityEngine;
using Xunit;

public class FidgetSpinnerTest
{
	/// <summary>
	/// Returns a flat square box collider of side s on the given layer. The wheel uses layer 8 and
	/// the centre uses layer 9, so each layerMask hits only its own collider.
	/// </summary>
	static BoxCollider C(int layer, float s) { var c = Scena.Oggetto<BoxCollider>("c"); c.gameObject.layer = layer; c.size = new Vector3(s, s, 1); return c; }

	[Fact]
	public void FidgetSpinner()
	{
		Scena.Nuova();
		var s = Scena.Oggetto<Spinner>("Spinner");
		s.spinner = C(8, 4).transform; s.layerMask = 1 << 8;
		s.sogliaToccato = 1; s.clampInerzia = 30; s.modificatoreInerzia = 2; s.coefficenteFrenata = 10;
		s.myAudio = s.gameObject.AddComponent<AudioSource>();
		var c = C(9, 0.6f).gameObject.AddComponent<CentroSpinner>();
		c.spinner = s; c.layerMask = 1 << 9; c.sogliaTimer = 0.2f;
		Host.Step();
		// Drags the finger clockwise from the top at radius 1.5 in 20-degree steps. After the
		// touch at 100 degrees the wheel sits at 360 - 100 = 280, and the lift releases it with
		// inertia.
		for (int a = 0; a <= 100; a += 20)
		{
			Scena.Tocca(0, Quaternion.Euler(0, 0, -a) * Vector3.up * 1.5f);
			if (a == 100) { Assert.Equal(280, s.spinner.eulerAngles.z, 1); Host.Lift(0); }
			Host.Step();
		}
		Host.Step();
		Assert.InRange(s.angoloInerzia, 29.6f, 29.7f);
		// Volume is expected to be the inertia divided by clampInerzia (30).
		Assert.Equal(s.angoloInerzia / 30, s.myAudio.volume, 4);
		Assert.Empty(Host.Vibrations);

		// A touch at (0, 0.2) lands inside the 0.6-wide centre collider and starts the brake.
		// After 0.9 s the inertia is down to about 20, and strength-3 vibrations have fired.
		Scena.Tocca(0, 0, 0.2f); Host.Step();
		float z = s.spinner.eulerAngles.z;
		Host.StepSeconds(0.9f);
		Assert.NotEqual(z, s.spinner.eulerAngles.z);
		Assert.InRange(s.angoloInerzia, 19.5f, 21);
		Assert.InRange(Host.Vibrations.Count, 3, 5);
		Assert.All(Host.Vibrations, v => Assert.Equal(3, v));
		Host.StepSeconds(0.2f);
		int n = Host.Vibrations.Count;
		z = s.spinner.eulerAngles.z;
		Host.StepSeconds(0.5f);
		Assert.Equal(0, s.angoloInerzia);
		Assert.Equal(z, s.spinner.eulerAngles.z, 3);
		Assert.Equal(n, Host.Vibrations.Count);

		// Repeats the same clockwise drag and release to spin the wheel up again.
		void Gira() { for (int a = 0; a <= 100; a += 20) { Scena.Tocca(0, Quaternion.Euler(0, 0, -a) * Vector3.up * 1.5f); if (a == 100) Host.Lift(0); Host.Step(); } }
		Host.Lift(0); Host.Step(); Gira(); Host.Step();
		Scena.Tocca(0, 1, 0); Host.Step(); Host.Lift(0); Host.Step(); // a quick tap on the fast wheel is forgotten
		Scena.Tocca(0, 3, 3); Host.StepSeconds(1.2f);
		Assert.True(s.angoloInerzia > 10);
		Host.Lift(0); Host.Step(); Scena.Tocca(0, 0, 1.5f);
		float prima = 0;
		// Steps until the inertia reaches zero, or for at most 90 frames. prima keeps the angle
		// from the frame before, to compare with the last frame.
		for (int i = 0; i < 90 && s.angoloInerzia != 0; i++) { prima = s.spinner.eulerAngles.z; Host.Step(); }
		Assert.Equal(0, Mathf.DeltaAngle(prima, s.spinner.eulerAngles.z), 1); // held past the threshold: taken with no jump
		Assert.Empty(Host.Exceptions);
	}
}
