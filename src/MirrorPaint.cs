/*
 * Each touch that hits the layerMask within 20 units draws a trail and a copy mirrored across x =
 * 0. A touch begins by arming toccato; the first move then creates the pair, and later hits move
 * the main trail. MirrorScia moves the mirrored copy after its target.
 */
using UnityEngine;

public class MirrorPaint : MonoBehaviour
{
    public LayerMask layerMask;
    public int tocchiMassimi;
    public GameObject prefabTocco, prefabToccoMirror;
    public GameObject sciaAttuale;
    public GameObject sciaAttualeMirror;
    public Transform containerScie;
    public GameObject pulsanteUndo, pulsanteCancella;
    private Camera teleCamera;
    private bool toccato;

    // Start is called before the first frame update
    void Start()
    {
        teleCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        int numeroTocchi = Input.touchCount;
        // Touches beyond tocchiMassimi are ignored; the first ones by index are handled.
        if(numeroTocchi > tocchiMassimi){
            numeroTocchi = tocchiMassimi;
        }
        for (int i = 0; i < numeroTocchi; i++)
        {
            
        Touch tocco = Input.GetTouch(i);
        Ray ray = teleCamera.ScreenPointToRay(tocco.position);
        RaycastHit hit;
        if (Physics.Raycast(ray,out hit ,20f,layerMask)){
            if(tocco.phase == TouchPhase.Began){
                toccato = true;
            }
            // toccato is cleared once the pair exists, so each touch creates only one pair of
            // trails.
            if(tocco.phase == TouchPhase.Moved && toccato){
                pulsanteCancella.SetActive(true);
                pulsanteUndo.SetActive(true);
                sciaAttuale = Instantiate(prefabTocco,hit.point,Quaternion.identity);
                sciaAttuale.transform.SetParent(containerScie,true);
                sciaAttuale.SetActive(true);
                // The copy starts at the hit point with x negated and is linked to the main trail,
                // which it then follows.
                sciaAttualeMirror = Instantiate(prefabToccoMirror,new Vector3(-hit.point.x,hit.point.y,hit.point.z),Quaternion.identity);
                sciaAttualeMirror.transform.SetParent(containerScie,true);
                sciaAttualeMirror.GetComponent<MirrorScia>().target = sciaAttuale.transform;
                sciaAttualeMirror.SetActive(true);
                toccato = false;
            }
            // Later hits move the main trail, so the trail renderer draws the path.
            if(!toccato && sciaAttuale){
                sciaAttuale.transform.position = hit.point;
            }
        }
        }
    }

    public void Cancella(){
        // Destroy runs at the end of the frame, so the children can be removed while the loop runs
        // over them.
        foreach (Transform scia in containerScie)
        {
            Destroy(scia.gameObject);
        }
        pulsanteUndo.SetActive(false);
    }

    public void Undo(){
        // Only the latest pair is removed; older trails stay until Cancella.
        Destroy(sciaAttuale);
        Destroy(sciaAttualeMirror);
        pulsanteUndo.SetActive(false);
    }
}
