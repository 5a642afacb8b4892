/*
 * Lets the player drag objects and either hang them on something or throw them. OnPress grabs an
 * object and turns off its gravity, and OnKeep pulls it toward the finger each frame. OnRelease
 * casts a ray forward from it: a slow release over a layer-22 hit parents the object there, and
 * any other release throws it through StaccaPallina. Update feeds device tilt into the dynamic
 * bone force, while Shake knocks kinematic palleNatale loose and scatters the rest.
 */
using UnityEngine;

public class Pino : MonoBehaviour {
    
    public float potenzaThrow;
    public float velocitaDrag;
    public float velocitaMassima;
    public float potenzaShake;

    public LayerMask layerMaskAlbero;

    public AudioClip suonoPallinaAttaccata;
   
    //mesh physics
    public Vector3 gravita;
    public DynamicBone dynamicBoneScript;


    //tutte le pallenatalie
    public PallaNatale[] palleNatale;

    private GameObject pallaPresa;
    private Rigidbody pallaRigid;

    private void Update()
    {
        // The force is applied before gravita.x is refreshed, so the bone gets the previous
        // frame's value. Accelerometer x is scaled by 0.02: a reading of 0.5 gives 0.01.
        dynamicBoneScript.m_Force = gravita;
        gravita.x = Input.acceleration.x * 0.02f ;
    }

    public void Shake()
    {
        // A random sideways push of up to 0.2 each way. Update applies it once, then replaces it
        // with the accelerometer value.
        gravita.x = UnityEngine.Random.Range(-0.2f,0.2f);

        //shake pallenatale
        for (int i = 0; i < palleNatale.Length; i++)
        {
            if (palleNatale[i])
            {

                // Kinematic entries (OnRelease makes a hung object kinematic) go to RompiPalla.
                // The others get a random X/Y velocity within ±potenzaShake.
                if (palleNatale[i].gameObject.GetComponent<Rigidbody>().isKinematic)
                {
                    palleNatale[i].RompiPalla(true);
                }
                else
                {
                    palleNatale[i].GetComponent<Rigidbody>().velocity = new Vector3(UnityEngine.Random.Range(-potenzaShake, potenzaShake), UnityEngine.Random.Range(-potenzaShake, potenzaShake), 0);
                }

            }
        }
    }

    public void OnPress(GameObject palla)
    {
        //prendi pallina
        pallaPresa = palla;
        pallaRigid = pallaPresa.GetComponent<Rigidbody>();

        //disattiva tocco, e fa diventare Kinematic
        palla.GetComponent<Touchable>().enabled = false;
        // Gravity is turned off and speed zeroed so only OnKeep moves the object while it is held.
        pallaRigid.useGravity = false;
        pallaRigid.velocity = Vector3.zero;
    }

    public void OnRelease(Tocco tocco)
    {

        if (pallaPresa)
        {
            //raycast per vedere se sotto c'è l'albero
            Ray raySotto = new Ray(pallaPresa.transform.position,Vector3.forward);
            RaycastHit info;

            //hit eseguito
            if(Physics.Raycast(raySotto,out info,300,layerMaskAlbero.value)){

                //se è layermask 22, allora grassettone che si appocca all'albero le
                if(info.transform.gameObject.layer == 22)
                {
                    // Only a release slower than 0.08, measured on the value AzzeraAsse returns
                    // from the touch delta, hangs the object; a quick flick over the same spot
                    // still throws it.
                    var speed = GarvedexFramework.AzzeraAsse(tocco.deltaWorld, Asse.z);

                    //shake abbastanza lento, appocca alla pallina
                    if (speed.magnitude < 0.08f)
                    {

                        //ridisattiva fisica, controlla velocità, poi la appocca
                        pallaRigid.isKinematic = true;
                        pallaRigid.velocity = Vector3.zero;

                        // Parenting makes the object follow what it hangs on, and z is forced to
                        // -2 so it sits at a fixed depth.
                        pallaPresa.transform.SetParent(info.transform);
                        pallaPresa.transform.rotation = Quaternion.identity;
                        pallaPresa.transform.position = new Vector3(pallaPresa.transform.position.x, pallaPresa.transform.position.y, -2);

                        GestoreSuoni.Instance.Play(suonoPallinaAttaccata);

                    }else{
                        StaccaPallina(tocco);
                    }


                }else{

                    //sennò lasciala andare
                    StaccaPallina(tocco);
                }


            }else{

                StaccaPallina(tocco);

            }

            //tolgo pallina presa
            pallaPresa = null;

        }
    }

    /// <summary>
    /// Needs pallaPresa and pallaRigid set, as OnRelease ensures. The throw speed is the finger's
    /// world delta times potenzaThrow, capped at velocitaMassima: a delta of 0.5 with potenzaThrow
    /// 40 gives 20, cut to 15 if that is the cap.
    /// </summary>
    public void StaccaPallina(Tocco tocco)
    {
        //lanciala
        pallaPresa.GetComponent<Touchable>().enabled = true;
        pallaRigid.velocity = tocco.deltaWorld * potenzaThrow;
        pallaRigid.useGravity = true;

        if (pallaRigid.velocity.magnitude > velocitaMassima)
        {
            pallaRigid.velocity = pallaRigid.velocity.normalized * velocitaMassima;
        }
    }

    public void OnKeep(Tocco tocco)
    {
        if (pallaPresa)
        {
            // Each frame the object covers velocitaDrag × deltaTime of the gap to the finger and
            // keeps its own z. With velocitaDrag 10 at 60 fps, that is about a sixth of the gap
            // per frame.
            pallaRigid.MovePosition(Vector3.Lerp(pallaRigid.position,new Vector3(tocco.posizioneWorld.x,tocco.posizioneWorld.y,pallaRigid.position.z),velocitaDrag * Time.deltaTime));
        }
    }

}
