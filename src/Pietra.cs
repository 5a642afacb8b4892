using UnityEngine;

/// <summary>
/// Zen stone made by SassiZen. Its Touchable's press and release are wired to Prendi and Lascia,
/// which tell SassiZen.
/// </summary>
public class Pietra : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody myRigid;

    private SassiZen sassiZen;

    private void Awake()
    {
        myRigid = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Gives the stone mesh and collider number index.
    /// </summary>
    public void CreaSasso(int index, SassiZen sassiZen)
    {
        this.sassiZen = sassiZen;
        GetComponent<MeshFilter>().sharedMesh = sassiZen.meshSassi[index];
        GetComponent<MeshCollider>().sharedMesh = sassiZen.colliderSassi[index];
    }

    public void Prendi(Tocco tocco)
    {
        sassiZen.PrendiPietra(this);
    }

    public void Lascia(Tocco tocco)
    {
        sassiZen.LasciaPietra();
    }
}
