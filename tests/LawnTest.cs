/*
 * Sets up a TagliaErba lawn seen from above, with Cesoie shears, and runs its start-up. The camera
 * must move to its final spot and 16 grass blades must appear between the two corners. Dragging
 * moves the shears, which cut the blades they pass. Lifting must show the score, vibrate and bring
 * every blade back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LawnTest
{
	[Fact]
	public void Lawn()
	{
		Scena.Nuova();
		var cam = Scena.Cam.transform;
		cam.rotation = Quaternion.Euler(90, 0, 0);
		var e = Scena.Oggetto<TagliaErba>("Prato");
		e.gameObject.layer = 8;
		// A 9 by 9 slab one unit below the origin, on layer 8 to match the Touchable mask, so
		// touches across the lawn reach Muovi.
		var s = e.gameObject.AddComponent<BoxCollider>(); s.center = new Vector3(0, -1); s.size = new Vector3(9, 0.1f, 9);
		var tch = e.gameObject.AddComponent<Touchable>(); tch.layerMask = 1 << 8; tch.onKeep.AddListener(e.Muovi);
		var c = Scena.Oggetto<Cesoie>("cesoie", new Vector3(0, 5)); c.scriptTagliaErba = e; e.cesoie = c.transform;
		var bc = c.gameObject.AddComponent<BoxCollider>(); bc.size = new Vector3(1.2f, 0.4f, 1.2f); bc.isTrigger = true;
		c.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		e.mesh = Scena.Punto(0, 0, -4);
		e.prefab = Scena.Oggetto<BoxCollider>("filo", new Vector3(50, 50)).gameObject;
		e.containerFili = Scena.Punto();
		e.angoloAltoSx = Scena.Punto(-1, 0, 1); e.angoloBassoDx = Scena.Punto(1, 0, -1);
		e.gapTraRighe = e.distanzaTraFili = 0.5f;
		e.ruote = new[] { Scena.Punto() };
		e.particelleErba = Scena.Oggetto<ParticleSystem>("p");
		e.altoparlante = e.gameObject.AddComponent<AudioSource>();
		e.scrittaPunti = Scena.Oggetto<TextMesh>("n");
		e.posizioneCameraIniziale = Scena.Punto(0, 12); e.posizioneCameraFinale = Scena.Punto(0, 10); e.telecamera = cam;
		// After 0.6 s the start-up must have finished: camera at the final y of 10 and 16 blades,
		// each within a unit of the patch.
		Host.StepSeconds(0.6f);
		Assert.True(e.inizializzato && cam.position.y == 10 && e.fili.Length == 16);
		Assert.All(e.fili, f => Assert.True(Mathf.Abs(f.transform.position.x) <= 1 && Mathf.Abs(f.transform.position.z - 0.5f) <= 1));

		var dito = new Vector3(-1, 0, -0.5f);
		Scena.Tocca(0, dito); Host.Step(2);
		// The shears are expected to have followed the finger.
		Scena.Vicino(dito, c.transform.position);
		Assert.True(Vector3.Distance(e.mesh.position, dito) < 3.5f);
		Assert.InRange(e.filiTagliati, 1, 15);
		// filiTagliati must equal the number of blades that are now inactive.
		Assert.Equal(e.filiTagliati, e.fili.Count(f => !f.activeSelf));
		// Sweeps a grid of touches over the whole patch. Afterwards the cut counter is expected
		// back at zero.
		for (float z = -0.5f; z < 2; z++)
			for (float x = -1.5f; x < 2; x++) { Scena.Tocca(0, new Vector3(x, 0, z)); Host.Step(); }
		Assert.Equal(0, e.filiTagliati);
		Scena.Tocca(0, new Vector3(0, 0, 4)); Host.Step(); Host.Lift(0);
		Host.StepSeconds(0.6f);
		// After the lift and 0.6 s, the score text must read "0" and a strength-3 vibration must
		// have fired.
		Assert.True(e.scrittaPunti.text == "0" && Host.Vibrations.Contains(3));
		Assert.All(e.fili, f => Assert.True(f.activeSelf));
		Host.StepSeconds(1);
		// A second later the blade container must be back at y 0 with no blades counted as cut.
		Assert.True(e.containerFili.position.y == 0 && e.filiTagliati == 0);
		Assert.Empty(Host.Exceptions);
	}
}
