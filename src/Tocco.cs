using UnityEngine;

/// <summary>
/// One finger as a Touchable hands it to its handlers, made fresh every frame.
/// </summary>
public class Tocco : ToccoV2
{
    //posizione sullo schermo in pixel
    public Vector3 posizione;
    //posizione nel mondo, alla profondità dell'oggetto toccato
    public Vector3 posizioneWorld;
    //movimento di questo frame in frazioni di schermo (uno swipe veloce è circa 0.05 - 0.1)
    public Vector2 delta;
    //movimento di questo frame nel mondo
    public Vector3 deltaWorld;
    //il dito è sopra l'oggetto adesso
    public bool isOnGameObject;
    //l'oggetto sotto il dito (anche un altro)
    public GameObject gameObjectTocco;
    //quale dito (fingerId)
    public int indiceTocco;
}

/// <summary>
/// Name the keyboard keys take the record by; every Tocco is one, so a Touchable event drives
/// PulsanteTastiera's handlers directly.
/// </summary>
public class ToccoV2
{
}
