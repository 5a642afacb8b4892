using UnityEngine;

public class SeguiDistanza : MonoBehaviour
{

    public Transform figlio;

    public float velocita;

    Transform trans;

    // Use this for initialization
    void Awake()
    {
        trans = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // This moves figlio toward this object, not the other way round; at 60 fps with velocita
        // 3, figlio covers a twentieth of the gap each frame.
        figlio.position = Vector3.Lerp(figlio.position, trans.position , Time.deltaTime* velocita);
    }
}
