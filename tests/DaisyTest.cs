/*
 * Pulls petals from a GestoreMargherita. Each petal button calls Strappa and enables gravity, so
 * the pulled petal falls. Pulling the last remaining petal shrinks the container almost to zero,
 * then grows it back within half a second. Every petal returns to its place, rotation and parent
 * with gravity off, no velocity, and one shared colour from colori.
 */
using UnityEngine;
using Xunit;

public class DaisyTest
{
	[Fact]
	public void Daisy()
	{
		Scena.Nuova();
		var g = Scena.Oggetto<GestoreMargherita>("Margherita");
		g.suono = Scena.Clip("strappo"); g.colori = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
		g.containerPetali = new GameObject("petali");
		var pos = new[] { new Vector3(0, 1), new Vector3(1, -0.5f), new Vector3(-1, -0.5f) };
		g.petali = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			var p = Scena.Tasto(pos[i].x, pos[i].y); var o = g.petali[i] = p.gameObject;
			p.transform.SetParent(g.containerPetali.transform); p.transform.rotation = Quaternion.Euler(0, 0, 120 * i);
			o.AddComponent<SpriteRenderer>(); o.AddComponent<Petalo>().margherita = g; var rb = o.AddComponent<Rigidbody2D>(); rb.gravityScale = 0;
			p.onPress.AddListener(t => { g.Strappa(); rb.gravityScale = 1; });
		}
		Host.Step();
		Color Col(int i) => g.petali[i].GetComponent<SpriteRenderer>().color;
		// Only petals 0 and 1 are pulled here, each followed by ten frames.
		for (int i = 0; i < 2; i++) { Scena.Tocca(0, pos[i]); Host.Step(); Host.Lift(0); Host.Step(10); }
		Assert.Equal("strappo", Scena.Suona());
		// Both pulled petals fall out of view; the one still on the flower keeps it from growing back.
		Host.StepSeconds(3);
		Assert.True(g.strappati == 2 && g.petali[0].transform.position.y < -6 && g.petali[1].transform.position.y < -6);
		Assert.Equal(new[] { false, false, true }, g.visibili);
		Scena.Tocca(0, pos[2]); Host.Step(); Host.Lift(0);
		// The loop waits up to 300 frames for strappati to leave 3, which is where the flower
		// resets.
		for (int f = 0; f < 300 && g.strappati == 3; f++) Host.Step();
		Assert.True(g.strappati == 0 && g.containerPetali.transform.localScale.x < 0.1f);
		Assert.All(g.visibili, Assert.True);
		Host.StepSeconds(0.5f);
		Assert.Equal(Vector3.one, g.containerPetali.transform.localScale);
		for (int i = 0; i < 3; i++)
		{
			var p = g.petali[i];
			Scena.Vicino(pos[i], p.transform.position);
			// Petal i sits at 120 × i degrees, as it was built.
			Assert.Equal(120 * i, p.transform.eulerAngles.z, 2);
			var rb = p.GetComponent<Rigidbody2D>();
			Assert.True(rb.gravityScale == 0 && rb.velocity == Vector2.zero && p.transform.parent == g.containerPetali.transform && Col(i) == Col(0));
			Assert.Contains(Col(i), g.colori);
		}
		Assert.Empty(Host.Exceptions);
	}
}
