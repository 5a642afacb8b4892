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

        //premuti tutti, si rialzano tutti dopo i messaggi del mouse di questo frame (l'OnMouseOver che segue non ripreme l'ultimo)
        if (piselliPremuti >= piselli.Length)
        {
            piselliPremuti = 0;
            Invoke("Alza", 0);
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
