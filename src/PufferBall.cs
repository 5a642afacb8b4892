/*
 * Keeps a two-point line stretched between startPoint and endPoint, refreshed every frame so it
 * follows both.
 */
using UnityEngine;

public class PufferBall : MonoBehaviour {

    public Transform startPoint;
    public Transform endPoint;
    public LineRenderer linea;
	
	private void Update () {

        linea.SetPosition(0,startPoint.position);
        linea.SetPosition(1,endPoint.position);
	}
}
