/*
 * Sets global 3D physics gravity to vettoreGravita when this component starts.
 */
using UnityEngine;

public class GravitySetter : MonoBehaviour
{
    public Vector3 vettoreGravita;

    private void Start()
    {
        Physics.gravity = vettoreGravita;
    }
}
