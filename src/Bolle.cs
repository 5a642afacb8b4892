/*
 * Holds a bubble material and a set of bubble objects as Inspector references, with no behavior of
 * its own.
 */
using UnityEngine;

public class Bolle : MonoBehaviour
{
    public Material materialeBolle;
    public GameObject[] bolle;
}
