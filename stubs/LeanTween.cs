// Stand-in for LeanTween (tweening library): value tweens with an update, a completion, a delay and an id,
// run by one hidden object on the stand-in engine's frames; pause and resume by id.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal float from, to, time, delay, elapsed;
    internal bool paused;
    internal Action<float> onUpdate;
    internal Action onComplete;

    public int id { get; internal set; }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }
}

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTween runner;
    private static int lastId;

    public static LTDescr value(float from, float to, float time)
    {
        if (runner == null)
        {
            tweens.Clear();
            var runnerObject = new GameObject("LeanTween");
            DontDestroyOnLoad(runnerObject);
            runner = runnerObject.AddComponent<LeanTween>();
        }
        // Ids are a plain running count in this stub; LeanTween's own id packs the tween's pool
        // slot with a reuse counter.
        var tween = new LTDescr { id = ++lastId, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static void pause(int id)
    {
        tweens.FindAll(t => t.id == id).ForEach(t => t.paused = true);
    }

    public static void resume(int id)
    {
        tweens.FindAll(t => t.id == id).ForEach(t => t.paused = false);
    }

    private void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (tween.paused || (tween.elapsed += Time.deltaTime) < tween.delay)
            {
                continue;
            }
            float done = tween.time > 0 ? Math.Min(1, (tween.elapsed - tween.delay) / tween.time) : 1;
            tween.onUpdate?.Invoke(tween.from + (tween.to - tween.from) * done);
            if (done >= 1)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
