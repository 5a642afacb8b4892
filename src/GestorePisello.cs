using UnityEngine;

/// <summary>
/// Pea pod: counts the pressed peas and, once all of them are down, raises them all again.
/// </summary>
public class GestorePisello : MonoBehaviour
{
    public Pisello[] piselli;

    private int piselliPremuti;

    public void PremiPisello()
    {
        piselliPremuti++;

        //premuti tutti, si rialzano tutti quando è atterrata anche l'ultima pallina (dopo la velocitaBullet più lunga)
        if (piselliPremuti >= piselli.Length)
        {
            piselliPremuti = 0;
            float attesa = 0;
            for (int i = 0; i < piselli.Length; i++) attesa = Mathf.Max(attesa, piselli[i].velocitaBullet);
            Invoke("Alza", attesa);
        }
    }

    private void Alza()
    {
        for (int i = 0; i < piselli.Length; i++)
        {
            piselli[i].Alza();
        }
    }
}
