using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small value tweens run by the object they belong to, so they stop with it and can be cancelled
/// by object: a value goes from one number to another over a time (once, or back and forth until
/// cancelled), calling update each frame and complete at the end.
/// </summary>
public static class SimpleTween
{
    public static void Value(GameObject owner, float from, float to, float time, Action<float> update, Action complete = null, bool pingPong = false)
    {
        owner.GetOrAddComponent<SimpleTweenRunner>().tweens.Add(new SimpleTweenRunner.Tween
        {
            from = from, to = to, time = time, update = update, complete = complete, pingPong = pingPong
        });
    }

    /// <summary>Stops the object's tweens; with complete, each one first jumps to its end value and completes.</summary>
    public static void Cancel(GameObject owner, bool complete)
    {
        if (!owner) return;
        var runner = owner.GetComponent<SimpleTweenRunner>();
        if (!runner) return;
        var tweens = new List<SimpleTweenRunner.Tween>(runner.tweens);
        runner.tweens.Clear();
        if (!complete) return;
        foreach (var t in tweens)
        {
            t.update?.Invoke(t.to);
            t.complete?.Invoke();
        }
    }
}

/// <summary>Runs the SimpleTween tweens of its object.</summary>
public class SimpleTweenRunner : MonoBehaviour
{
    public class Tween
    {
        public float from, to, time, elapsed;
        public Action<float> update;
        public Action complete;
        public bool pingPong;
    }

    internal readonly List<Tween> tweens = new List<Tween>();

    void Update()
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            t.elapsed += Time.deltaTime;
            float k = t.time > 0 ? t.elapsed / t.time : 1;
            if (t.pingPong)
            {
                k = Mathf.PingPong(k, 1);
            }
            else if (k >= 1)
            {
                tweens.Remove(t);
                t.update?.Invoke(t.to);
                t.complete?.Invoke();
                continue;
            }
            t.update?.Invoke(t.from + (t.to - t.from) * k);
        }
    }
}
