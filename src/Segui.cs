/*
 * Keeps the object at the offset from target that it had at Start, snapping each LateUpdate when
 * velocitaFollow is 0, otherwise easing toward that point.
 */
using UnityEngine;

public class Segui : MonoBehaviour
{

    public Transform target;
    public float velocitaFollow;

    Vector3 offset;

    Transform myTrans;

	// Use this for initialization
	void Start ()
    {
        myTrans = GetComponent<Transform>();
        offset = myTrans.position - target.position ;
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if (velocitaFollow == 0)
        {
            myTrans.position = target.position + offset;
        }

        else
        {
            
            // The lerp factor is deltaTime times velocitaFollow, so larger values close the gap
            // faster.
            myTrans.position = Vector3.Lerp(myTrans.position, target.position + offset, Time.deltaTime * velocitaFollow);
        }
    }
}
