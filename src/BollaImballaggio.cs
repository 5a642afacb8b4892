/*
 * One cell of a bubble-wrap sheet that swaps its intact sprite for a random burst sprite when any
 * touch lands on it, then reports to GestoreBubbleWrap. Rigenera puts back an intact sprite chosen
 * by the caller.
 */
using UnityEngine;

public class BollaImballaggio : MonoBehaviour
{
    public GestoreBubbleWrap gestoreBolle;
    public bool scoppiata;
    public SpriteRenderer spriteRenderer;
    public int numero;
    public Collider2D coll;
    public Camera teleCamera;

    public void Inizializza(int num)
    {
        numero = num;
        spriteRenderer.sprite = gestoreBolle.spriteBolleSane[numero];
    }

    void Update()
    {
        // After a pop, touches are ignored until Rigenera clears the flag.
        if (!scoppiata)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Vector3 wp = teleCamera.ScreenToWorldPoint(Input.GetTouch(i).position);
                Vector2 touchPos = new Vector2(wp.x, wp.y);
                if (coll == Physics2D.OverlapPoint(touchPos))
                {
                    Scoppia();
                }
            }
        }
        
        
    }

    public void Scoppia()
    {
        // numero now holds an index into the burst sprites; Rigenera takes its own index and does
        // not change it.
        numero = Random.Range(0, gestoreBolle.spriteBolleRotte.Length);
        scoppiata = true;
        spriteRenderer.sprite = gestoreBolle.spriteBolleRotte[numero];
        gestoreBolle.AumentaScoppio();
    }

    public void Rigenera(int num)
    {
        scoppiata = false;
        spriteRenderer.sprite = gestoreBolle.spriteBolleSane[num];
    }
}
