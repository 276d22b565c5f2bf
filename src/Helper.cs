/*
 * Adds an extension that starts a coroutine on a MonoBehaviour to run an action after a delay in
 * seconds, and returns the Coroutine handle so the caller can stop it.
 */
using System.Collections;
using UnityEngine;

public static class Helper 
{
    public static Coroutine Execute(this MonoBehaviour monoBehaviour,System.Action action, float time) 
    {
    return monoBehaviour.StartCoroutine(DelayAction(action, time));
    }

    private static IEnumerator DelayAction(System.Action action, float time) 
    {
        yield return new WaitForSeconds(time);
        action.Invoke();
    }
}
