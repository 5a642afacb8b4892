/*
 * Turns the listed objects on or off depending on whether their world Y lies between giu and su.
 * transObj is a parallel array of their Transforms, so both arrays share indices. Pooling runs
 * once in Start and then on every third frame.
 */
using UnityEngine;

public class PoolingMenu : MonoBehaviour
{
    
    public GameObject[] obj;

    Transform[] transObj;

    public Transform su;
    public Transform giu;

    int frame;
    // Start is called before the first frame update
    void Start()
    {
        transObj = new Transform[obj.Length];

        for (int i = 0; i < obj.Length; i++)
        {
            transObj[i] = obj[i].GetComponent<Transform>();
        }

        Pooling();
    }

    // Update is called once per frame
    void Update()
    {
        frame++;
        // frame counts from 1, so Pooling runs on frames 3, 6, 9 and so on.
        if (frame % 3 == 0) Pooling();

    }

    public void Pooling()
    {
        for (int i = 0; i < obj.Length; i++)
        {

            if (obj[i].activeSelf)
            {
                // A point exactly on su or giu keeps an active object on.
                if (transObj[i].position.y > su.position.y || transObj[i].position.y < giu.position.y) obj[i].SetActive(false);
                }
            else
            {
                // An inactive object comes back only when it lies strictly between giu and su.
                if (transObj[i].position.y < su.position.y)
                {
                    if (transObj[i].position.y > giu.position.y) obj[i].SetActive(true);
                }
            }
            
        }
    }
}
