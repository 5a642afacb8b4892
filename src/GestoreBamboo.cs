/*
 * Tilting the device past 0.1 on either axis sets 2D gravity to the accelerometer reading times
 * gravita, minus 1.5 on y; below that, gravity keeps its last value.
 */
using UnityEngine;

/// <summary>
/// Classe del gioco "Bamboo Tower"
/// </summary>
public class GestoreBamboo : MonoBehaviour
{
    public Rigidbody2D[] canne;

    public float gravita = 9.81f;

    private void Update()
    {


        Vector2 acceleroDir = Input.acceleration;
        if (Mathf.Abs(acceleroDir.x) > 0.1f || Mathf.Abs(acceleroDir.y) > 0.1f)
        {
            Physics2D.gravity = new Vector2(acceleroDir.x * gravita, acceleroDir.y * gravita - 1.5f);

        }

        
    }

}
