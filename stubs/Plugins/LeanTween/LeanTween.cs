// Stands in for LeanTween: starts spline moves and advances them each frame by Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    public static LTDescr moveSpline(GameObject gameObject, LTSpline to, float time)
    {
        if (runner == null)
        {
            // Unlike LeanTween's own runner, this one is not kept across scene loads; the next
            // call after a load makes another.
            runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
        }
        LTDescr descr = new LTDescr { target = gameObject, spline = to, time = time };
        tweens.Add(descr);
        return descr;
    }

    void Update()
    {
        foreach (LTDescr descr in tweens.ToArray())
        {
            if (!descr.done) descr.Step(Time.deltaTime);
        }
        tweens.RemoveAll(d => d.done);
    }
}
