/*
 * Keeps an explosion object alive for timeLife seconds after Start and then destroys it; a zero or
 * negative timeLife keeps it indefinitely.
 */
using UnityEngine;

using Gameplay;
using MyCustom;

public class ExplosionController : MonoBehaviour
{
    public float timeLife = 5f;

    public void Start()
    {
        if (timeLife > 0)
        {
            Destroy(gameObject, timeLife);
        }
    }
}
