/*
 * Lays out a staggered grid of bubble prefabs under this object and refills it once every bubble
 * has popped. Genera fills both arrays through CreaBolla, and each pop calls AumentaScoppio, which
 * updates the shown total, plays a random pop sound and, at the full count, starts RigeneraBolle.
 */
using System.Collections;
using UnityEngine;

public class GestoreBubbleWrap : MonoBehaviour
{
	public int xRighe;
	public int yColonne;
	public GameObject[] bolle;
	public BollaImballaggio[] bolleImballaggio;
	public GameObject prefabBolla;
	public float tempoRigenerazione;
	public float marginTop;
	public float marginLeft;
	public float distanzaX;
	public float distanzaY;
	public int scoppiate;
	/// <summary>
	/// Unlike scoppiate, this count is never reset, so the text shows pops across all rounds.
	/// </summary>
	private int scoppiateTotale;
	public int bolleDaGenerare;
	public Sprite[] spriteBolleSane;
	public Sprite[] spriteBolleRotte;
	public TextMesh scrittaBolle;
	public AudioClip[] suoniBolla;
	public AudioClip suonoApplauso;

	public void Start ()
	{
		Genera ();
	}

	public void Genera ()
	{
		// Odd-indexed rows hold one bubble fewer, and there are xRighe/2 of them: 5 rows of 6
		// gives 30 − 2 = 28.
		bolleDaGenerare = (xRighe * yColonne) - (xRighe / 2);
		bolle = new GameObject[bolleDaGenerare];
		bolleImballaggio = new BollaImballaggio[bolleDaGenerare];
		int i = 0;
		for (int j = 0; j < xRighe; j++) {
			int limiteColonne = yColonne;
			if (j % 2 != 0) {
				limiteColonne--;
			}
			for (int k = 0; k < limiteColonne; k++) {
				CreaBolla (i, j, k);
				i++;
			}
		}
	}

	public void CreaBolla (int numBolla, int riga, int colonna)
	{
		Vector3 posizione = new Vector3 ((marginLeft) + (colonna * distanzaX), (marginTop) + (riga * distanzaY));
		// Odd rows shift right half a spacing so they sit between the bubbles of even rows.
		if (riga % 2 != 0) {
			posizione += (Vector3.right * (distanzaX / 2));
		}
		bolle [numBolla] = Instantiate (prefabBolla, posizione, Quaternion.identity);
		bolle [numBolla].GetComponent<Transform> ().SetParent (transform);
		bolleImballaggio [numBolla] = bolle [numBolla].GetComponent<BollaImballaggio> ();
		bolleImballaggio [numBolla].Inizializza (Random.Range (0, spriteBolleSane.Length));
	}

	public void AumentaScoppio ()
	{
		Controller.Instance.Vibra (3);
		scoppiateTotale++;
		scrittaBolle.text = scoppiateTotale.ToString ();
		scoppiate++;
		if (scoppiate >= bolleDaGenerare) {
			StartCoroutine (RigeneraBolle());
		}
		GestoreSuoni.Instance.Play (suoniBolla [Random.Range (0, suoniBolla.Length)], 1f, 0.05f, 1f);
	}

	public IEnumerator RigeneraBolle ()
	{
		// Reset before the wait, so pops counted afterwards start the next round from zero.
		scoppiate = 0;
		GestoreSuoni.Instance.Play (suonoApplauso, 1, 0f, 1f, 1);
		// Real-time wait, so Time.timeScale does not lengthen or shorten the delay.
		yield return new WaitForSecondsRealtime (tempoRigenerazione);
		for (int i = 0; i < bolleDaGenerare; i++) {
			bolleImballaggio [i].Rigenera (Random.Range (0, spriteBolleSane.Length));
		}
	}
}
