/*
 * Keeps three coins on screen: each LateUpdate stretches a trigger and a textured line between the
 * two goal coins. It centers the camera on the coins' bounding box and zooms to fit them.
 * TagliaTraguardo changes which coin is the first end of the line.
 */
using UnityEngine;

public class CameraMonete : MonoBehaviour
{
    public Transform[] monete;
    public Transform cam;
    public Camera myCam;
    public LineRenderer linea;
    public Transform trigger;
    public BoxCollider2D triggerCollider;
    public Transform[] moneteGoal;
    private Vector3 baricentro;
    public float distanza;
    public AudioClip suonoVittoria;

    void Start()
    {
        // Needs at least three coins and two goal slots; the line starts between coins 1 and 2.
        moneteGoal[0] = monete[1];
        moneteGoal[1] = monete[2];
    }

    // Update is called once per frame
    void LateUpdate()
    {
        trigger.position = moneteGoal[0].position + Vector3.forward;
        trigger.rotation = Quaternion.LookRotation((moneteGoal[1].position + Vector3.forward - (moneteGoal[0].position + Vector3.forward)).normalized, Vector3.left);
        trigger.localScale = new Vector3(1, 1, (moneteGoal[1].position - moneteGoal[0].position).magnitude);
        linea.SetPosition(0, moneteGoal[0].position + Vector3.forward);
        linea.SetPosition(1, moneteGoal[1].position + Vector3.forward);
        // Texture tiling is twice the distance, so a 3-unit gap tiles 6 times.
        linea.material.SetTextureScale("_MainTex", new Vector2(Vector3.Distance(moneteGoal[1].position, moneteGoal[0].position) * 2, 1));
        baricentro = new Vector3((monete[0].position.x + monete[1].position.x) / 2, (monete[0].position.y + monete[1].position.y) / 2, -10);
        baricentro = new Vector3((baricentro.x + monete[2].position.x) / 2, (baricentro.y + monete[2].position.y) / 2, -10);
        distanza = (monete[0].position - monete[1].position).magnitude;
        if ((monete[0].position - monete[2].position).magnitude > distanza)
        {
            distanza = (monete[0].position - monete[2].position).magnitude;
        }
        if ((monete[1].position - monete[2].position).magnitude > distanza)
        {
            distanza = (monete[1].position - monete[2].position).magnitude;
        }
        // Zoom follows the largest distance between coin pairs, clamped: distances 4, 7 and 20
        // give 15.
        myCam.orthographicSize = Mathf.Clamp(distanza, 5, 15);
        cam.position = FindCentroid();
    }

    private Vector3 FindCentroid()
    {

        {
            Vector3 centroid;
            Vector3 minV = monete[0].position;
            Vector3 maxV = monete[0].position;
            for (int i = 1; i < monete.Length; i++)
            {
                Vector3 vec = monete[i].position;
                if (vec.x < minV.x) minV.x = vec.x;
                if (vec.x > maxV.x) maxV.x = vec.x;
                if (vec.y < minV.y) minV.y = vec.y;
                if (vec.y > maxV.y) maxV.y = vec.y;
                if (vec.z < minV.z) minV.z = vec.z;
                if (vec.z > maxV.z) maxV.z = vec.z;
            }
            // Center of the bounding box: x values 0, 2 and 10 give 5. The result is not an
            // average of positions.
            centroid = minV + 0.5f * (maxV - minV);
            centroid.z = -10;
            return centroid;
        }
    }

    public void TagliaTraguardo(int index)
    {
        // Ignored when the coin is already the second end, so this call never makes both ends the
        // same coin.
        if (moneteGoal[1] != monete[index])
            moneteGoal[0] = monete[index];
    }
}
