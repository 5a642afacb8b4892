// Replacement of DynamicBone (bone jiggle plugin), written from the calls src/ makes: m_Force. The bone simulation is a renderer-side effect, so it only holds the value.
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
    public Vector3 m_Force;
}
