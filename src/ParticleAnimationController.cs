/*
 * Awake caches the required ParticleSystem and copies its start lifetime into startLifetime. Play
 * writes that field back before playing, so an edited value takes effect on the next Play.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAnimationController : MonoBehaviour
{
    private ParticleSystem particle;

    public float startLifeTime = 1.0f;

    public float emissionRate;
    public float startLifetime;

    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();

        startLifetime = particle.startLifetime;
        startLifeTime = particle.startLifetime;
    }

    public void Play()
    {
        particle.startLifetime = startLifetime;
        particle.Play();
    }

    public void Stop()
    {
    }
}
