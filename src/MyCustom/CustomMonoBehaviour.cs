using System;
using System.Collections;
using UnityEngine;

namespace MyCustom
{
    /// <summary>
    /// Adds Invoke for delegates. Calls run on coroutines, so they stop when the object is
    /// deactivated; CustomCancelInvoke drops every call still waiting.
    /// </summary>
    public class CustomMonoBehaviour : MonoBehaviour
    {
        private int invokeVersion;

        public void CustomInvoke(Action action, float seconds)
        {
            StartCoroutine(InvokeAfter(action, seconds, invokeVersion));
        }

        public void CustomCancelInvoke()
        {
            invokeVersion++;
        }

        private IEnumerator InvokeAfter(Action action, float seconds, int version)
        {
            yield return new WaitForSeconds(seconds);
            if (version == invokeVersion)
            {
                action();
            }
        }
    }
}
