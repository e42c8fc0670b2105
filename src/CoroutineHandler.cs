using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a coroutine for code that has no MonoBehaviour of its own, such as packet handlers, on the
/// game's root behaviour.
/// </summary>
public static class CoroutineHandler
{
    public static Coroutine Start_Coroutine(IEnumerator routine)
    {
        return NBase.Static.Instance.RootMonoBehaviour.StartCoroutine(routine);
    }
}
