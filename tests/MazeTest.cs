/*
 * Builds Labirinto mazes with sets of top and bottom pieces. Exactly one piece of each set must be
 * active after setup and after every regeneration. When the ball reaches the goal trigger, the win
 * sound must play and the ball must be put back, still, at its start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTest
{
	/// <summary>
	/// Builds a maze with the given piece counts and steps one frame. It checks that one piece per
	/// set is active before returning it.
	/// </summary>
	static Labirinto L(int sopra, int sotto)
	{
		Scena.Nuova();
		var l = Scena.Oggetto<Labirinto>("Labirinto");
		l.pezziSopra = Enumerable.Range(0, sopra).Select(i => new GameObject()).ToArray();
		l.pezziSotto = Enumerable.Range(0, sotto).Select(i => new GameObject()).ToArray();
		l.partenzaPallina = Scena.Punto(0, 2);
		l.pallina = Scena.Oggetto<CircleCollider2D>("pallina").gameObject;
		// The starting velocity of 3 lets the test show that reaching the goal zeroes it.
		l.pallina.AddComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Host.Step();
		Uno(l);
		return l;
	}

	static void Uno(Labirinto l) { Assert.Single(l.pezziSopra, p => p.activeSelf); Assert.Single(l.pezziSotto, p => p.activeSelf); }

	[Fact]
	public void Maze()
	{
		var l = L(3, 3);
		var g = Scena.Oggetto<LabirintoCollider>("meta", new Vector3(0, -1));
		g.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		g.labirinto = l; g.suonoVittoria = Scena.Clip("vittoria");
		Scena.Vicino(new Vector3(0, 2), l.pallina.transform.position, 0.01f);
		// Steps until a sound plays, for at most 60 frames.
		for (int i = 0; i < 60 && Scena.Suona(1) == null; i++) Host.Step();
		Assert.Equal("vittoria", Scena.Suona(1));
		Assert.Equal(new Vector3(0, 2), l.pallina.transform.position);
		Assert.Equal(Vector2.zero, l.pallina.GetComponent<Rigidbody2D>().velocity);
		Uno(l);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PieceSetsOfDifferentSizes()
	{
		// Runs both orders of unequal set sizes, so that neither set's length is taken for the
		// other's.
		foreach (var (a, b) in new[] { (2, 4), (4, 2) })
		{
			var l = L(a, b);
			for (int i = 0; i < 10; i++) { l.GeneraPuzzle(); Uno(l); }
			Assert.Empty(Host.Exceptions);
		}
	}
}
