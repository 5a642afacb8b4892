/*
 * Lets touches shape a spinning vaso. Toccato records which collider was hit, and while it stays
 * pressed Premuto moves the mesh and colliders up or down with the finger and shifts a pair of
 * blend shape weights. Update copies blendShapes into the mesh every frame and rotates vaso.
 * Lasciato ends the press, so Premuto ignores input until Toccato matches a collider again.
 */
using UnityEngine;

public class Pottery : MonoBehaviour {
   
    //spawnato
    public Transform vaso;

    //physics (non freeza roba)
    public Transform meshVaso;
    public Transform containerCollider;
    public float velocitaRotazione;
    public float scalaColliderIniziale = 1.25f;

    //shape key mesh
    public SkinnedMeshRenderer mesh;
    public float dampingDeformazione = 100;
    public float modificatoreSuGiu = 100;
    public float maxDeformazione = 50;
    public float modificatoreShrink = 1;
    public float colliderScala = 0.02f;

    /// <summary>
    /// Weights in pairs per collider: entries 2i and 2i+1 belong to colliders[i]. The array must
    /// have at least blendShapeCount entries, since Update reads that many.
    /// </summary>
    public float[] blendShapes;
    
    public Transform[] colliders;

    public int indiceCollider = 0;
    public int indiceBlendShape = 0;

    //locale
    public bool colliderPremuto = false;
    
    public enum TipoTocco { Fermo,Shrink,Expand}

    private TipoTocco tipoTocco;
    private int blendShapeCount;

    private void Start()
    {
        blendShapeCount = mesh.sharedMesh.blendShapeCount;
    }

    private void Update()
    {

        for (int i = 0; i < blendShapeCount; i++)
        {
            mesh.SetBlendShapeWeight(i, blendShapes[i]);
        }

        vaso.Rotate(Vector3.up * velocitaRotazione * Time.deltaTime );
    }

    public void Toccato(Tocco tocco)
    {
        // If no collider matches, indiceCollider keeps its last value and colliderPremuto is left
        // as it was.
        for (int i = 0; i < colliders.Length; i++)
        {
            if(colliders[i] != null && tocco.gameObjectTocco == colliders[i].gameObject)
            {
                indiceCollider = i;
                colliderPremuto = true;
                break;
            }
        }

        // Collider i maps to blend shapes 2i and 2i+1; for example, collider 3 uses 6 and 7.
        indiceBlendShape = indiceCollider * 2;       
    }

    public void Lasciato(Tocco tocco)
    {
        colliderPremuto = false;
    }

    public void Premuto(Tocco tocco)
    {
        if (!colliderPremuto)
            return;

        float tempoScorso = Time.deltaTime;
        float mult = tocco.deltaWorld.y;

        // Both move by the finger's Y delta × deltaTime × modificatoreSuGiu: 0.5 × 0.016 × 100 =
        // 0.8 units up.
        containerCollider.position += Vector3.up * mult * tempoScorso * modificatoreSuGiu;
        meshVaso.position += Vector3.up * mult * tempoScorso * modificatoreSuGiu;

        //clampa FISICA che non deve salir o scender troppo
        if (containerCollider.position.y >= 0)
        {
            containerCollider.position = new Vector3(containerCollider.position.x,0, containerCollider.position.z);
        }

        if(meshVaso.position.y >= 0)
        {
            meshVaso.position = new Vector3(meshVaso.position.x, 0, meshVaso.position.z);
        }

        if (containerCollider.position.y <= -2.5)
        {
            containerCollider.position = new Vector3(containerCollider.position.x, -2.5f, containerCollider.position.z);
        }

        if (meshVaso.position.y <= -2.5)
        {
            meshVaso.position = new Vector3(meshVaso.position.x, -2.5f, meshVaso.position.z);
        }

        //decide se destra e sinistra è invertita o no
        var xDelta = tocco.deltaWorld.x;
        var xPos = tocco.posizioneWorld.x;

        // On the left side the X delta is negated, so a swipe away from the centre is positive on
        // either side: xPos -1 with delta -0.2 gives +0.2.
        if(xPos < 0)
        {
            xDelta*=-1f;
        }

        //se swipe destra E tocca a destra, oppure swipe a sinistra e tocca a sinistra
        if ((xPos > 0 && tocco.deltaWorld.x > 0) || (xPos <= 0 && tocco.deltaWorld.x < 0))
        {
            tipoTocco = TipoTocco.Expand;
        }else if((xPos > 0 && tocco.deltaWorld.x < 0) || (xPos <= 0 && tocco.deltaWorld.x > 0))
        {
            tipoTocco = TipoTocco.Shrink;
        }else
        {
            tipoTocco = TipoTocco.Fermo;
        }
        

        // Expand drains weight indiceBlendShape first and only raises indiceBlendShape+1 once that
        // weight is 0. Shrink does the reverse, so in each pair one weight reaches zero before the
        // other grows.
        if (tipoTocco == TipoTocco.Expand)
        {
            if (blendShapes[indiceBlendShape] <= 0)
            {
                blendShapes[indiceBlendShape + 1] += (xDelta * dampingDeformazione * tempoScorso) ;
            }
            else
            {

                blendShapes[indiceBlendShape] -= (xDelta * dampingDeformazione * modificatoreShrink * tempoScorso) ;
            }
        }else if(tipoTocco == TipoTocco.Shrink)
        {
            if (blendShapes[indiceBlendShape + 1] <= 0)
            {
                blendShapes[indiceBlendShape] -= xDelta * dampingDeformazione * tempoScorso * modificatoreShrink;
            }
            else
            {
                blendShapes[indiceBlendShape + 1] += xDelta * dampingDeformazione * tempoScorso;
            }
        }

        // Every weight is clamped to 0..maxDeformazione, so a step that overshoots lands on the
        // bound.
        ClampaVaso();

        // X and Z scale follow the second weight of the pair: scalaColliderIniziale + weight ×
        // colliderScala, held within 1..3. For example, 1.25 + 50 × 0.02 = 2.25. Y stays 3.
        colliders[indiceCollider].localScale = new Vector3(Mathf.Clamp(scalaColliderIniziale + (blendShapes[indiceBlendShape + 1] * colliderScala),1,3), 3, Mathf.Clamp(scalaColliderIniziale + (blendShapes[indiceBlendShape + 1] * colliderScala), 1, 3));
    }

    private void ClampaVaso()
    {
        for (int i = 0; i < blendShapeCount; i++)
        {
            blendShapes[i] = Mathf.Clamp(blendShapes[i],0,maxDeformazione);
        }
    }       
    
}
