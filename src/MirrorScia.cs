/*
 * Unless parent is set, each frame places this object at the target's position with x negated,
 * mirroring it across x = 0.
 */
using UnityEngine;

public class MirrorScia : MonoBehaviour
{
    public bool parent;
    public Transform target;
    public TrailRenderer trail;
    

    // Update is called once per frame
    void Update()
    {
        if(!parent){
            this.transform.position = new Vector3(-target.position.x,target.position.y,target.position.z);
        }    
    }
}
