/*
 * Turns a sprite into a one-shot button. A press switches to the pressed sprite, plays a sound,
 * activates piselloBullet, tweens it to traiettoriaBullet along curvaAnimazione, and notifies
 * gestorePisello. premuto blocks further presses until Alza runs, which restores the raised sprite
 * and hides the bullet back at startPositionBullet.
 */
using UnityEngine;

public class Pisello : MonoBehaviour {

    public bool premuto;

    public Sprite spriteAlzato;
    public Sprite spritePremuto;

    public Transform piselloBullet;
    public Transform traiettoriaBullet;
    public Transform startPositionBullet;

    public AnimationCurve curvaAnimazione;
    public float velocitaBullet;

    public AudioClip suono;

    public GestorePisello gestorePisello;

    private SpriteRenderer spriteRenderer;

	private void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
	}

    private void OnMouseDown()
    {
        if(!premuto)
            Premuto();
    }

    private void OnMouseOver()
    {
        // Lets a press start by sliding onto the sprite with the mouse button already held, not
        // only by clicking it.
        if(Input.GetMouseButton(0) && !premuto)
            Premuto();
    }

    private void Premuto(){

        premuto = true;
        spriteRenderer.sprite = spritePremuto;

        //audio
        GestoreSuoni.Instance.Play(suono,1f,0.1f,1f);
        Controller.Instance.Vibra(7);

        //manda la pallina, e la controlla da gestorepisello
        piselloBullet.gameObject.SetActive(true);
        LeanTween.move(piselloBullet.gameObject, traiettoriaBullet.position, velocitaBullet).setEase(curvaAnimazione);

        //premi il pisello
        gestorePisello.PremiPisello();

    }

    public void Alza()
    {
        premuto = false;
        spriteRenderer.sprite = spriteAlzato;

        //bullet
        piselloBullet.position = startPositionBullet.position;
        piselloBullet.gameObject.SetActive(false);
    }
}
