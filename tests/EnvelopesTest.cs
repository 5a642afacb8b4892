/*
 * Tests EnvelopeController. It spawns five envelopes from two plain and two heart prefabs, keeping
 * one heart, plus a copy of it shown at the search spot. Shaking gives every envelope a random
 * planar velocity. Trovato plays a sound, raises a blocking object for about a second, destroys
 * the heart and its copy, and rebuilds a fresh set at rest.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnvelopesTest
{
	/// <summary>
	/// Prefabs are gravity-free rigidbodies placed at (40,40), so any envelope left there would
	/// fail the bounds checks.
	/// </summary>
	static GameObject P(string n) { var r = Scena.Oggetto<Rigidbody>(n, new Vector3(40, 40)); r.useGravity = false; return r.gameObject; }

	/// <summary>
	/// Check asserts what must hold after every build. All five envelopes lie within the limits
	/// under container, and the first four are plain. The fifth is a heart named like the copy, at
	/// z 0.025, and the copy is kinematic at (0,4). The shake list holds the same rigidbodies in
	/// the same order.
	/// </summary>
	static Transform Check(EnvelopeController e)
	{
		var b = e.listaBusteObj; var copia = e.postoLetteraDaCercare.GetChild(0);
		Assert.All(b, x => { Assert.InRange(x.transform.position.x, -2, 2); Assert.InRange(x.transform.position.y, -3, 3); Assert.Equal(e.container, x.transform.parent); });
		Assert.All(b.Take(4), x => Assert.StartsWith("busta", x.name));
		Assert.True(b[4].activeSelf && copia.gameObject.activeSelf && copia.GetComponent<Rigidbody>().isKinematic && copia.position == new Vector3(0, 4));
		Assert.True(copia.name.StartsWith("cuore") && b[4].name == copia.name && Mathf.Abs(b[4].transform.position.z - 0.025f) < 1e-4f);
		Assert.Equal(b.Select(x => x.GetComponent<Rigidbody>()), e.shakeScript.rigid);
		return copia;
	}

	[Fact]
	public void Envelopes()
	{
		Scena.Nuova();
		var e = Scena.Oggetto<EnvelopeController>("Buste");
		e.listaBustePrefab = new[] { P("busta0"), P("busta1") };
		e.listaBusteCuorePrefab = new[] { P("cuore0"), P("cuore1") };
		e.limiteSx = Scena.Punto(-2, 0); e.limiteDx = Scena.Punto(2, 0); e.limiteGiu = Scena.Punto(0, -3); e.limiteSu = Scena.Punto(0, 3);
		e.busteDaCreare = 5;
		e.postoLetteraDaCercare = Scena.Punto(0, 4); e.container = Scena.Punto();
		e.shakeScript = e.gameObject.AddComponent<Shake>();
		e.suonoTrovato = Scena.Clip("trovato"); e.suonoShake = Scena.Clip("shake");
		e.bloccoIsResetting = new GameObject();
		Host.Step();
		var copia = Check(e); var cuore = e.listaBusteObj[4];
		e.shakeScript.Scuoti(); e.RumoreShake();
		Assert.Equal("shake", Scena.Suona(1));
		// Each velocity stays within ±10 on x and y, is nonzero on x and is zero on z.
		Assert.All(e.shakeScript.rigid, r => Assert.True(r.velocity.z == 0 && Mathf.Abs(r.velocity.x) <= 10 && Mathf.Abs(r.velocity.y) <= 10 && r.velocity.x != 0));
		Host.Step(10);
		e.Trovato();
		Assert.Equal("trovato", Scena.Suona());
		Host.StepSeconds(0.5f);
		Assert.True(e.bloccoIsResetting.activeSelf);
		Host.StepSeconds(0.6f);
		// By 1.1 s the blocking object is off and both the old heart and its copy are destroyed.
		Assert.False(e.bloccoIsResetting.activeSelf || cuore || copia);
		Check(e);
		Assert.All(e.shakeScript.rigid, r => Assert.Equal(Vector3.zero, r.velocity));
		Assert.Empty(Host.Exceptions);
	}
}
