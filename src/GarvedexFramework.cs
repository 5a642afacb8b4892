using UnityEngine;

/// <summary>
/// Classe contenente metodi di estensione e complementari per unity
/// </summary>
public static class GarvedexFramework
{
    /// <summary>
    /// Calcola centroide di un array di Vector3
    /// </summary>
    public static Vector3 Centroide(Vector3[] vettori)
    {
        Vector3 result = Vector3.zero;
        // Null or empty input logs an error and returns Vector3.zero instead of dividing by zero.
        if(vettori == null || vettori.Length == 0){
            Debug.LogError("Centroide richiede un array di Vector3!");
            return result;
        }
        for (int i = 0; i < vettori.Length; i++)
        {
            result += vettori[i];
        }
        result /= vettori.Length;
        return result;
    }

    /// <summary>
    /// Comparazione di due array di tipo bool, restituisce false in caso di contenuti differenti o lunghezza differente
    /// </summary>
    public static bool ComparaArray(bool[] array1, bool[] array2)
    {
        // A null argument throws NullReferenceException.
        if (array1.Length != array2.Length)
        {
            return false;
        }
        for (int i = 0; i < array1.Length; i++)
        {
            if (array1[i] != array2[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Permette di copiare un array di bool nella variabile passata per reference dal secondo array
    /// </summary>
    public static void CopiaArray(bool[] array1, ref bool[] array2)
    {
        // On a length mismatch the caller's variable is rebound to a new array. When lengths
        // match, the existing array is overwritten in place, so every holder of it sees the new
        // values. A null array2 throws.
        if(array1.Length != array2.Length){
            array2 = new bool[array1.Length];
        }

        for (int i = 0; i < array1.Length; i++)
        {
            array2[i] = array1[i];
        }
    }

    /// <summary>
    /// Permette di copiare un array di collider nella variabile passata per reference dal secondo array
    /// </summary>
    public static void CopiaArray(Collider[] from, ref Collider[] to)
    {
        // Collider references are copied, not the colliders. Resizing follows the same rule as the
        // bool overload.
        if (from.Length != to.Length)
        {
            to = new Collider[from.Length];
        }

        for (int i = 0; i < from.Length; i++)
        {
            to[i] = from[i];
        }
    }

    /// <summary>
    /// Stampa per ogni valore di un array di tipo Collider il nome relativo
    /// </summary>
    public static void DebugArray(Collider[] array)
    {
        foreach (Collider item in array)
        {
            Debug.Log(item);
        }
    }

    /// <summary>
    /// Restituisce true se tutti i valori dell'array sono su true
    /// </summary>
    public static bool IsArrayTrue(bool[] array1)
    {

        // An empty array returns true.
        for (int i = 0; i < array1.Length; i++)
        {
            if (!array1[i])
                return false;
        }
        return true;
    }

    /// <summary>
    /// Distanza fra due punti azzerando un asse
    /// </summary>
    public static float Distanza2D(Vector3 a, Vector3 b, Asse asseDaEscludere = Asse.z)
    {
        // With the default z, the distance is measured in the XY plane. A value matching none of
        // the branches gives the full 3D distance.
        if (asseDaEscludere == Asse.x)
        {
            a.x = 0;
            b.x = 0;
        }
        else if (asseDaEscludere == Asse.y)
        {
            a.y = 0;
            b.y = 0;
        }
        else if (asseDaEscludere == Asse.z)
        {
            a.z = 0;
            b.z = 0;
        }

        return Vector3.Distance(a, b);
    }

    /// <summary>
    /// Permette di azzerare un asse con una chiamata da vector 3
    /// </summary>
    public static Vector3 AzzeraAsse(this Vector3 vector3, Asse asseDaEscludere = Asse.z)
    {
        if (asseDaEscludere == Asse.x)
        {
            vector3.x = 0;
        }
        else if (asseDaEscludere == Asse.y)
        {
            vector3.y = 0;
        }
        else if (asseDaEscludere == Asse.z)
        {
            vector3.z = 0;
        }

        return vector3;
    }

    /// <summary>
    /// Riscala il suo valore con i due estremi indicati, in sostanza ti consente di scalare un valore in maniera proporzionale con estremi a scelte
    /// </summary>
    /// <param name="valore">Valore da scalare</param>
    /// <param name="min1">Valore minimo del dominio di partenza</param>
    /// <param name="max1">Valore massimo del dominio di partenza </param>
    /// <param name="min2">Valore minimo dell'insieme di destinazione </param>
    /// <param name="max2">Valore massimo dell'insieme di destinazione </param>
    public static float Map(float valore, float min1, float max1, float min2, float max2)
    {
        // There is no clamping, so values outside min1..max1 extrapolate, e.g. Map(15, 0, 10, 5,
        // 8) = 9.5. Equal min1 and max1 divide by zero.
        return (valore - min1) / (max1 - min1) * (max2 - min2) + min2;
    }

    //Metodi estensione per i transform
    /// <summary>
    /// Funzione di effetto graficogestita da le an tween, fa rimbalzare un transform dalla sua dimensione iniziale, sembra un'effetto sofisticato ma è un'effetto facile e veloce da utilizzare, basta semplicemente richiamarla!
    /// </summary>
    public static void Punch(this Transform myTransform, float scalaPunch = 1.2f, float scalaIniziale = 1, float tempoIngrandimento = 0.1f, float tempoRitorno = 0.2f)
    {
        GameObject _gameObject = myTransform.gameObject;
        // Cancelling makes a repeated punch restart from the current scale. It also stops every
        // other tween on that object.
        if (LeanTween.isTweening(_gameObject))
        {
            LeanTween.cancel(_gameObject);
        }
        // The shrink back to scalaIniziale starts only when the grow completes, 0.3 s in total
        // with the defaults.
        LeanTween.scale(_gameObject, Vector3.one * scalaPunch, tempoIngrandimento).setOnComplete(() => PunchRitorna(_gameObject, tempoRitorno, scalaIniziale));
    }
    private static void PunchRitorna(GameObject _gameObject, float tempoRitorno = 0.2f, float scalaIniziale = 1)
    {
        LeanTween.scale(_gameObject, Vector3.one * scalaIniziale, tempoRitorno);
    }


}
