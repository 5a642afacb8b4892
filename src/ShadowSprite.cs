/*
 * Moves this object every frame so it follows parent at a fixed offset, giving parent.position +
 * offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowSprite : MonoBehaviour
{
    Transform shadow;
    public Transform parent;
    public Vector3 offset;

    void Awake()
    {
        shadow = GetComponent<Transform>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs in LateUpdate, so the parent's movement in Update is already applied. For example,
        // parent (2,3,0) and offset (0.1,-0.1,1) give (2.1,2.9,1).
        shadow.position = new Vector3(parent.position.x, parent.position.y, parent.position.z + offset.z);
        shadow.position += new Vector3(offset.x,offset.y,0);
    }
}
