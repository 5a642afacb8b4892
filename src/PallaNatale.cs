using UnityEngine;

/// <summary>
/// Christmas bauble. Pino hangs it on the tree (kinematic, child of the tree, Touchable off);
/// RompiPalla breaks it off again.
/// </summary>
public class PallaNatale : MonoBehaviour
{
    private Rigidbody myRigid;
    private Transform parentIniziale;

    private void Awake()
    {
        myRigid = GetComponent<Rigidbody>();
        parentIniziale = transform.parent;
    }

    /// <summary>
    /// The bauble leaves the tree and falls under physics; with toccabile it can be taken again.
    /// </summary>
    public void RompiPalla(bool toccabile)
    {
        transform.SetParent(parentIniziale);
        myRigid.isKinematic = false;
        myRigid.useGravity = true;
        GetComponent<Touchable>().enabled = toccabile;
    }
}
