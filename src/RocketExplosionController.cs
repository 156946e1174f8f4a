/*
 * Puts every child particle renderer on the configured sorting layer at start, then destroys its
 * own object after timeLife seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RocketExplosionController : MonoBehaviour
{
    public float timeLife;
    public string sortingLayerName = "default";

    #region Unity method

    // Use this for initialization
    private void Start()
    {
        ParticleRenderer[] particles = GetComponentsInChildren<ParticleRenderer>();
        foreach (var particle in particles)
        {
            particle.sortingLayerName = sortingLayerName;
        }

        // timeLife is read once here, so changing the field later does not alter the wait.
        StartCoroutine(PushToPool(timeLife));
    }

    #endregion Unity method

    private IEnumerator PushToPool(float timeLife)
    {
        yield return new WaitForSeconds(timeLife);
        Destroy(gameObject);
    }
}
