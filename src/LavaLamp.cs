/*
 * Ramps the effector force up and down at velocita per second, reversing each time it passes
 * forzaMassima or its negative.
 */
using UnityEngine;

public class LavaLamp : MonoBehaviour
{
    public AreaEffector2D areaEffector;
    public float forzaMassima;
    public float velocita;

    float modSu = 1;
    // Update is called once per frame
    void Update()
    {
        areaEffector.forceMagnitude += Time.deltaTime * velocita * modSu;
        if(areaEffector.forceMagnitude > forzaMassima)
        {
            modSu = -1;
        }else if(areaEffector.forceMagnitude < -forzaMassima)
        {
            modSu = 1;
        }
    }
}
