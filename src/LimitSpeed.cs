/*
 * Each physics step scales the rigidbody's velocity down to maxSpeed when it is faster, keeping
 * its direction.
 */
using UnityEngine;

public class LimitSpeed : MonoBehaviour
{
    public Rigidbody rigid;

    public float maxSpeed = 200;
    private void Reset()
    {
        rigid = GetComponent<Rigidbody>();
    }
    void FixedUpdate()
    {
        Vector3 componentSpeed = rigid.velocity;
        if(componentSpeed.magnitude > maxSpeed)
        {
            rigid.velocity = rigid.velocity.normalized * maxSpeed;
        }   
    }
}
