using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class EventoTocco : UnityEvent<Tocco> { }

/// <summary>
/// Turns the fingers on this object (its collider or a child's, 3D or 2D) into Tocco events.
/// A finger that pressed it, or slid onto it, is followed until it lifts, also off the object.
/// </summary>
public class Touchable : MonoBehaviour
{
    //solo questi layer per il raycast 3D: un oggetto davanti su un altro layer non copre questo
    public LayerMask layerMask = ~0;

    //il dito inizia sull'oggetto
    public EventoTocco onPress = new EventoTocco();
    //ogni frame che il dito è tenuto, dal frame della pressione fino al rilascio
    public EventoTocco onKeep = new EventoTocco();
    //il primo movimento del dito
    public EventoTocco onBeginDrag = new EventoTocco();
    //il dito si alza
    public EventoTocco onRelease = new EventoTocco();
    //un dito scivola sull'oggetto da fuori (anche uno che l'aveva premuto e ne era uscito)
    public EventoTocco onEnter = new EventoTocco();

    //dita seguite: fingerId -> già trascinato
    private Dictionary<int, bool> dita = new Dictionary<int, bool>();
    //dita che erano sull'oggetto nel frame prima
    private HashSet<int> sopra = new HashSet<int>();

    private void OnDisable()
    {
        dita.Clear();
        sopra.Clear();
    }

    private void Update()
    {
        Camera cam = Camera.main;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Tocco tocco = CreaTocco(touch, cam);
            bool fine = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
            bool eraSopra = sopra.Contains(touch.fingerId);
            if (tocco.isOnGameObject && !fine) { sopra.Add(touch.fingerId); } else { sopra.Remove(touch.fingerId); }

            if (touch.phase == TouchPhase.Began)
            {
                dita.Remove(touch.fingerId);
                if (tocco.isOnGameObject)
                {
                    dita[touch.fingerId] = false;
                    onPress.Invoke(tocco);
                }
            }
            else if (!fine && tocco.isOnGameObject && !eraSopra)
            {
                if (!dita.ContainsKey(touch.fingerId)) { dita[touch.fingerId] = false; }
                onEnter.Invoke(tocco);
            }

            if (!dita.ContainsKey(touch.fingerId)) { continue; }

            if (fine)
            {
                dita.Remove(touch.fingerId);
                onRelease.Invoke(tocco);
                continue;
            }
            if (touch.phase == TouchPhase.Moved && !dita[touch.fingerId])
            {
                dita[touch.fingerId] = true;
                onBeginDrag.Invoke(tocco);
            }
            onKeep.Invoke(tocco);
        }
    }

    private Tocco CreaTocco(Touch touch, Camera cam)
    {
        Tocco tocco = new Tocco();
        tocco.indiceTocco = touch.fingerId;
        tocco.posizione = touch.position;
        tocco.delta = new Vector2(touch.deltaPosition.x / Screen.width, touch.deltaPosition.y / Screen.height);

        //mondo alla profondità dell'oggetto
        float z = cam.WorldToScreenPoint(transform.position).z;
        tocco.posizioneWorld = cam.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, z));
        Vector2 prima = touch.position - touch.deltaPosition;
        tocco.deltaWorld = tocco.posizioneWorld - cam.ScreenToWorldPoint(new Vector3(prima.x, prima.y, z));

        //oggetto sotto il dito: prima collider 3D, poi 2D
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit, 1000f, layerMask))
        {
            tocco.gameObjectTocco = hit.collider.gameObject;
        }
        else
        {
            Collider2D coll = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(touch.position));
            if (coll != null) { tocco.gameObjectTocco = coll.gameObject; }
        }

        for (Transform t = tocco.gameObjectTocco ? tocco.gameObjectTocco.transform : null; t != null; t = t.parent)
        {
            if (t == transform) { tocco.isOnGameObject = true; }
        }
        return tocco;
    }
}
