/*
 * Holds the rigidbodies Carota releases one by one, in array order.
 */
using UnityEngine;

public class CarotaPezzi : MonoBehaviour
{
    public Rigidbody[] pezziCarota;
}
