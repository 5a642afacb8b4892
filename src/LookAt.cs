/*
 * Each LateUpdate turns one chosen local axis of this object along the line from the target to
 * this object, pointing away from the target or toward it when invertiAsse is set. Locked axes
 * first copy this object's own coordinate into the look point.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
	
	[Header("Assi bloccate")]
	public bool x;
	public bool y;
	public bool z;
	public Asse asseLocalUp = Asse.z;
	public bool invertiAsse;
	private Transform myTrans;
	public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        myTrans = GetComponent<Transform>();
        
    }

	void LateUpdate()
	{
		Vector3 targetToLook = target.position;
		// A locked axis makes the difference on that axis zero, so the object only turns in the
		// plane of the other two axes.
		if(x){
			targetToLook.x = myTrans.position.x;
        }
		if(y){
			targetToLook.y = myTrans.position.y;
        }
		if(z){
			targetToLook.z = myTrans.position.z;
        }
		if(asseLocalUp == Asse.y){
			myTrans.up = myTrans.position - targetToLook;
			if(invertiAsse){
				myTrans.up *= -1;
            }
        }
		if(asseLocalUp == Asse.x){
			myTrans.right = myTrans.position - targetToLook;
			if(invertiAsse){
				myTrans.right *= -1;
            }
        }
		if(asseLocalUp == Asse.z){
			myTrans.forward = myTrans.position - targetToLook;
			if(invertiAsse){
				myTrans.forward *= -1;
            }
        }

	}
}
