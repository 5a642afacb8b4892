/*
 * Runs a Carota through a full carrot. The first cut releases one piece and plays the cut
 * animation, sound and vibration while the camera moves in. Later cuts raise the score. When the
 * carrot is finished, it slides out, shrinks and is destroyed, and a fresh instance of the
 * inactive prefab takes its place.
 */
using UnityEngine;
using Xunit;

public class CarrotTest
{
	[Fact]
	public void Carrot()
	{
		Scena.Nuova();
		var c = Scena.Oggetto<Carota>("Carota");
		var pz = Scena.Oggetto<CarotaPezzi>("carota");
		pz.pezziCarota = new Rigidbody[3];
		for (int i = 0; i < 3; i++)
		{
			var p = Scena.Punto(); p.SetParent(pz.transform);
			p.gameObject.AddComponent<MeshCollider>(); (pz.pezziCarota[i] = p.gameObject.AddComponent<Rigidbody>()).isKinematic = true;
		}
		// The prefab stays inactive, and only the instance is activated.
		pz.gameObject.SetActive(false);
		c.prefabCarota = pz.gameObject;
		c.carota = Object.Instantiate(c.prefabCarota); c.carota.SetActive(true);
		c.scriptCarota = c.carota.GetComponent<CarotaPezzi>();
		c.posizioneCarotaSeduta = Scena.Punto(); c.posizioneCarotaEntra = Scena.Punto(5, 0); c.posizioneCarotaEsce = Scena.Punto(-5, 0);
		c.telecamera = Scena.Punto(0, 1, -10);
		c.animazione = c.gameObject.AddComponent<Animation>();
		c.animazione.clip = new AnimationClip { name = "taglio", length = 0.3f };
		c.suonoTaglio = Scena.Clip("taglio");
		c.scrittaPunti = Scena.Oggetto<TextMesh>("n");
		c.canSlice = true;
		Host.Step();
		var vecchia = c.carota; var pezzi = c.scriptCarota.pezziCarota;

		// Two calls in a row cut only once. Piece 0 is released with an upward speed and an x
		// speed within ±4, and piece 1 stays kinematic.
		c.Affetta(); c.Affetta();
		Assert.True(c.tagli == 1 && !pezzi[0].isKinematic && pezzi[1].isKinematic && c.animazione.isPlaying);
		Assert.InRange(pezzi[0].velocity.x, -4, 4); Assert.InRange(pezzi[0].velocity.y, 0, 4);
		Assert.True(Scena.Suona() == "taglio" && Host.Vibrations[0] == 10);
		Host.StepSeconds(0.25f);
		Assert.Equal(-9.38f, c.telecamera.position.z, 3);

		c.Affetta(); Host.StepSeconds(0.15f);
		Assert.Equal("1", c.scrittaPunti.text);
		// This call resets tagli to 0, makes piece 0 kinematic again and disables its collider.
		c.Affetta();
		Assert.True(c.tagli == 0 && pezzi[0].isKinematic && !pezzi[0].GetComponent<MeshCollider>().enabled);
		Host.StepSeconds(0.3f);
		Assert.True(vecchia.transform.position.x < -2 && vecchia.transform.localScale.x < 0.5f);
		Host.StepSeconds(0.2f);
		// A destroyed Unity object converts to false, so this checks that the old carrot is gone
		// and that slicing is blocked.
		Assert.False(vecchia || c.canSlice);
		Host.StepSeconds(0.35f);
		// The new carrot is a child of Carota at the origin, slicing is allowed again, and the
		// camera is back at z -10.
		Assert.True(c.canSlice && c.carota.activeSelf && c.carota.transform.parent == c.transform && c.carota.transform.position == Vector3.zero);
		Assert.Equal(-10, c.telecamera.position.z, 3);
		c.Affetta();
		// Cutting now releases a piece of the new instance, not the old one.
		Assert.False(c.scriptCarota.pezziCarota[0].isKinematic);
		Assert.Empty(Host.Exceptions);
	}
}
