/*
 * Rotates two transforms around the world origin from a touch's delta, with horizontal motion
 * scaled by the screen's height-to-width ratio.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour
{
    public Transform asseY;
    public Transform asseX;
    public float velocitaRotazioneY;
    public float velocitaRotazioneX;
    private float ratio;

    private void Start()
    {
        // Cast to float first so the division is not integer division.
        ratio = ((float)Screen.height / Screen.width);
    }

    public void Gira(Tocco tocco)
    {
        // Horizontal drag turns asseX about world up; vertical drag turns asseY about world right.
        asseX.RotateAround(Vector3.zero, Vector3.up, tocco.delta.x * ratio * velocitaRotazioneY * Time.deltaTime);
        asseY.RotateAround(Vector3.zero, Vector3.right, tocco.delta.y * velocitaRotazioneX * Time.deltaTime);
    }
}
