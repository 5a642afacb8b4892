/*
 * Moves the object repeatedly from its start position to posFinale over velocita seconds, jumping
 * back to the start each time the tween completes.
 */
using UnityEngine;

public class RiflessoAcqua : MonoBehaviour {

    Vector3 posIniziale;
    public Vector3 posFinale;
    public float velocita;
	// Use this for initialization
	void Start () {
        posIniziale = transform.position;
        Anima();

    }
	
    void Anima()
    {
        transform.position = posIniziale;
        LeanTween.move(gameObject, posFinale, velocita).setOnComplete(Anima);
    }
}
