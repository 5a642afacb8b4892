using UnityEngine;
using Xunit;

public class FidgetSpinnerTest
{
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
		for (int a = 0; a <= 100; a += 20)
		{
			Scena.Tocca(0, Quaternion.Euler(0, 0, -a) * Vector3.up * 1.5f);
			if (a == 100) { Assert.Equal(280, s.spinner.eulerAngles.z, 1); Host.Lift(0); }
			Host.Step();
		}
		Host.Step();
		Assert.InRange(s.angoloInerzia, 29.6f, 29.7f);
		Assert.Equal(s.angoloInerzia / 30, s.myAudio.volume, 4);
		Assert.Empty(Host.Vibrations);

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
		Assert.Empty(Host.Exceptions);
	}
}
