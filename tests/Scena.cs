// What every scene holds (a camera tagged MainCamera, a GestoreSuoni with three channels), and touches by world position.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scena
{
    public static GestoreSuoni Suoni;
    public static Camera Cam;

    /// <summary>Empties the world and lays a camera at z -10 (orthographic unless said) and the sound manager.</summary>
    public static void Nuova(bool ortografica = true, int seme = 1)
    {
        Host.Reset(seme);
        Cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Cam.orthographic = ortografica;
        Cam.transform.position = new Vector3(0, 0, -10);
        var go = new GameObject("GestoreSuoni");
        Suoni = go.AddComponent<GestoreSuoni>();
        Suoni.canali = new[] { go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>(), go.AddComponent<AudioSource>() };
    }

    public static AudioClip Clip(string nome, float secondi = 0.5f) => AudioClip.Create(nome, (int)(44100 * secondi), 1, 44100, false);

    public static AudioClip[] Clips(string nome, int quanti)
    {
        var c = new AudioClip[quanti];
        for (int i = 0; i < quanti; i++) c[i] = Clip(nome + i);
        return c;
    }

    /// <summary>The clip last set on GestoreSuoni's channel, if it is playing.</summary>
    public static string Suona(int canale = 0) => Suoni.canali[canale].isPlaying ? Suoni.canali[canale].clip.name : null;

    public static T Oggetto<T>(string nome, Vector3 pos = default) where T : Component
    {
        var go = new GameObject(nome);
        go.transform.position = pos;
        return go.AddComponent<T>();
    }

    public static Vector2 Schermo(Vector3 mondo) => Cam.WorldToScreenPoint(mondo);
    public static void Tocca(int dito, Vector3 mondo) => Host.Touch(dito, Schermo(mondo));
    public static void Tocca(int dito, float x, float y) => Tocca(dito, new Vector3(x, y, 0));

    public static Transform Punto(Vector3 p = default) { var t = new GameObject("punto").transform; t.position = p; return t; }
    public static Transform Punto(float x, float y, float z = 0) => Punto(new Vector3(x, y, z));
    /// <summary>A Touchable with a unit BoxCollider at (x, y).</summary>
    public static Touchable Tasto(float x, float y) { var t = Oggetto<Touchable>("tasto", new Vector3(x, y)); t.gameObject.AddComponent<BoxCollider>(); return t; }
    public static AnimationCurve Lineare() => new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
    public static void Vicino(Vector3 atteso, Vector3 v, float tol = 1e-3f) => Assert.True((atteso - v).magnitude < tol, atteso + " != " + v);
}
