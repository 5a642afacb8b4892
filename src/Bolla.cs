/*
 * Makes a bubble sprite pulse in size and pop when a touch begins or moves over it. Popping
 * disables the collider and tweens the shader's _Threshold from 0 to 1 with LeanTween. Scomparsa
 * then moves the bubble below the view and enables it again.
 */
using UnityEngine;

public class Bolla : MonoBehaviour
{
    public float velocitaAnimazione;
    private float treshold;
    public int indice;
    public float tempoAnimazione;
    private Collider2D col;
    public AudioClip[] suoni;
    private SpriteRenderer _renderer;
    private MaterialPropertyBlock _propBlock;
    private Vector3 scalaIniziale;
    private void Awake()
    {
        // Made in Awake, so it exists before the first Update writes through it.
        _propBlock = new MaterialPropertyBlock();
        _renderer = GetComponent<SpriteRenderer>();
    }
    void Start()
    {

        col = GetComponent<Collider2D>();
        scalaIniziale = transform.localScale;
    }

    

    void Update()
    {
        // Scale swings between 0.9 and 1.1 times the starting scale.
        transform.localScale = scalaIniziale + scalaIniziale / 10f * Mathf.Sin(Time.time * velocitaAnimazione);
        _renderer.GetPropertyBlock(_propBlock);
        // Written every frame, so values set by the tween callback reach the shader on the next
        // Update.
        _propBlock.SetFloat("_Threshold", treshold);
        _renderer.SetPropertyBlock(_propBlock);
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    Vector2 touchPos = new Vector2(wp.x, wp.y);
                    if (col == Physics2D.OverlapPoint(touchPos))
                    {
                        GestoreSuoni.Instance.Play(suoni[Random.Range(0, suoni.Length)], 1f, 0.1f, 1f, 0);
                        Scompari();
                        Controller.Instance.Vibra(13);
                    }
                }
            }
        }
    }

    void Scompari()
    {
        // A disabled collider is ignored by Physics2D.OverlapPoint, so other touches cannot pop
        // the bubble again while it fades.
        col.enabled = false;
        LeanTween.value(gameObject, updateValueExampleCallback, 0, 1, tempoAnimazione).setEase(LeanTweenType.easeOutCirc).setOnComplete(Scomparsa);
    }

    void updateValueExampleCallback(float val)
    {
        treshold = val;
    }

    void Scomparsa()
    {
        // Respawns at y = -6 with a random x from -2.5 to 2.5.
        transform.position = new Vector3(Random.Range(-2.5f, 2.5f), -6, 0);
        col.enabled = true;
        treshold = 0;
    }
}
