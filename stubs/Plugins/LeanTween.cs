// Replacement of LeanTween (tweening plugin), written from the calls src/ makes: move, moveX/Y/Z, moveLocalX/Y, rotateX, rotateLocal, scale, scaleY, alpha, value, cancel, pause, resume, isTweening; LTDescr.setEase, setOnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only six ease types exist in this stub; the real LeanTweenType enum has many more, so any other
/// ease name will not compile against it.
/// </summary>
public enum LeanTweenType { linear, easeOutCirc, easeInOutSine, easeOutBounce, easeInSine, easeInOutBack }

public class LTDescr
{
    internal GameObject target;
    internal float time, passed;
    internal bool started, paused, removed, angles;
    internal Vector3 from, to;
    internal Transform toTrans;
    internal Func<Vector3> read;
    internal Action<Vector3> write;
    LeanTweenType ease = LeanTweenType.linear;
    AnimationCurve curve;
    Action onComplete;

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; curve = null; return this; }
    public LTDescr setEase(AnimationCurve curve) { this.curve = curve; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    // One frame: returns true when the tween has ended (target set, completion still to call).
    internal bool Advance(float dt)
    {
        if (toTrans != null) to = toTrans.position;
        if (!started) {
            started = true;
            from = read();
            if (angles) from = new Vector3(Closest(from.x, to.x), Closest(from.y, to.y), Closest(from.z, to.z));
        }
        passed += dt;
        if (passed >= time - 1e-4f) { write(to); return true; }
        float e = Eased(passed / time);
        write(from + (to - from) * e);
        return false;
    }

    internal void Complete() { if (onComplete != null) onComplete(); }

    // The angle equal to `from` (mod 360) that lies nearest to `to`, so rotations take the short way.
    static float Closest(float from, float to)
    {
        float d = (from - to) % 360f;
        if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
        return to + d;
    }

    float Eased(float t)
    {
        if (curve != null) return curve.Evaluate(t);
        const float PI = MathF.PI;
        switch (ease) {
            case LeanTweenType.easeOutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeInOutSine: return (1f - MathF.Cos(PI * t)) / 2f;
            case LeanTweenType.easeInSine: return 1f - MathF.Cos(t * PI / 2f);
            case LeanTweenType.easeOutBounce: {
                const float n = 7.5625f, d = 2.75f;
                if (t < 1f / d) return n * t * t;
                if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
                if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
                t -= 2.625f / d; return n * t * t + 0.984375f;
            }
            case LeanTweenType.easeInOutBack: {
                const float s = 1.70158f * 1.525f;
                float u = 2f * t;
                if (u < 1f) return u * u * ((s + 1f) * u - s) / 2f;
                u -= 2f;
                return (u * u * ((s + 1f) * u + s) + 2f) / 2f;
            }
            default: return t;
        }
    }
}

// LeanTween's own hidden object: its Update advances every tween.
class LeanTweenDriver : MonoBehaviour
{
    void Update() { LeanTween.Advance(Time.deltaTime); }
}

public static class LeanTween
{
    /// <summary>
    /// Tweens sit in a list that grows without bound, whereas the real LeanTween keeps a fixed
    /// pool, 400 unless init sets another size, and reports an error once it runs out.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenDriver driver;

    // The tween list; a destroyed driver (world reset) takes its tweens with it.
    static List<LTDescr> Tweens(bool make)
    {
        if (driver == null) {
            tweens.Clear();
            if (make) {
                GameObject go = new GameObject("~LeanTween");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<LeanTweenDriver>();
            }
        }
        return tweens;
    }

    internal static void Advance(float dt)
    {
        foreach (LTDescr t in tweens.ToArray()) {
            if (t.removed || t.paused) continue;
            if (t.target == null) { Remove(t); continue; }
            if (t.Advance(dt)) { Remove(t); t.Complete(); }
        }
    }

    static void Remove(LTDescr t) { t.removed = true; tweens.Remove(t); }

    static LTDescr Push(GameObject go, float time, Vector3 to, Func<Vector3> read, Action<Vector3> write)
    {
        LTDescr t = new LTDescr { target = go, time = time, to = to, read = read, write = write };
        Tweens(true).Add(t);
        return t;
    }

    static LTDescr Axis(GameObject go, float to, float time, Func<float> get, Action<float> set)
    {
        return Push(go, time, new Vector3(to, 0f, 0f), () => new Vector3(get(), 0f, 0f), v => set(v.x));
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Transform tr = go.transform;
        return Push(go, time, to, () => tr.position, v => tr.position = v);
    }

    // Moves to a Transform, following it while it moves.
    public static LTDescr move(GameObject go, Transform to, float time)
    {
        LTDescr t = move(go, to.position, time);
        t.toTrans = to;
        return t;
    }

    // One axis (0 x, 1 y, 2 z) of the position, world or local.
    static LTDescr MoveAxis(GameObject go, int i, float to, float time, bool local)
    {
        Transform tr = go.transform;
        return Axis(go, to, time, () => (local ? tr.localPosition : tr.position)[i], a => {
            Vector3 p = local ? tr.localPosition : tr.position;
            p[i] = a;
            if (local) tr.localPosition = p; else tr.position = p;
        });
    }

    public static LTDescr moveX(GameObject go, float to, float time) { return MoveAxis(go, 0, to, time, false); }
    public static LTDescr moveY(GameObject go, float to, float time) { return MoveAxis(go, 1, to, time, false); }
    public static LTDescr moveZ(GameObject go, float to, float time) { return MoveAxis(go, 2, to, time, false); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { return MoveAxis(go, 0, to, time, true); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { return MoveAxis(go, 1, to, time, true); }

    public static LTDescr rotateX(GameObject go, float to, float time)
    {
        Transform tr = go.transform;
        LTDescr t = Axis(go, to, time, () => tr.eulerAngles.x, x => { Vector3 e = tr.eulerAngles; e.x = x; tr.eulerAngles = e; });
        t.angles = true;
        return t;
    }

    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
    {
        Transform tr = go.transform;
        LTDescr t = Push(go, time, to, () => tr.localEulerAngles, v => tr.localEulerAngles = v);
        t.angles = true;
        return t;
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Transform tr = go.transform;
        return Push(go, time, to, () => tr.localScale, v => tr.localScale = v);
    }

    public static LTDescr scale(RectTransform rt, Vector3 to, float time) { return scale(rt.gameObject, to, time); }

    public static LTDescr scaleY(GameObject go, float to, float time)
    {
        Transform tr = go.transform;
        return Axis(go, to, time, () => tr.localScale.y, y => { Vector3 s = tr.localScale; s.y = y; tr.localScale = s; });
    }

    // Alpha of the sprite's colour.
    public static LTDescr alpha(GameObject go, float to, float time)
    {
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        return Axis(go, to, time, () => sr.color.a, a => { Color c = sr.color; c.a = a; sr.color = c; });
    }

    // Alpha of the UI element's colour (Image, Text).
    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        Graphic g = rt.GetComponent<Graphic>();
        return Axis(rt.gameObject, to, time, () => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; });
    }

    public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time)
    {
        return Axis(go, to, time, () => from, callback);
    }

    public static void cancel(GameObject go)
    {
        foreach (LTDescr t in Tweens(false).ToArray())
            if (t.target == go) Remove(t);
    }

    public static void pause(GameObject go)
    {
        foreach (LTDescr t in Tweens(false))
            if (t.target == go) t.paused = true;
    }

    public static void resume(GameObject go)
    {
        foreach (LTDescr t in Tweens(false))
            if (t.target == go) t.paused = false;
    }

    public static bool isTweening(GameObject go)
    {
        foreach (LTDescr t in Tweens(false))
            if (t.target == go) return true;
        return false;
    }
}
