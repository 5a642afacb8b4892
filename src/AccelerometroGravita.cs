/*
 * Each frame sets the global 3D Physics.gravity to the device acceleration scaled by
 * modificatoreGravita, with z cleared.
 */
using UnityEngine;

public class AccelerometroGravita : MonoBehaviour
{
    public float modificatoreGravita;
    Vector3 gravita;
    Vector3 accelerazioneTelefono;

    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
        accelerazioneTelefono = Input.acceleration * modificatoreGravita;
        accelerazioneTelefono.z = 0;

        gravita = accelerazioneTelefono;
        Physics.gravity = gravita;
    }
}
