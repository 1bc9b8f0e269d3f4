using UnityEngine;

/// <summary>A battle effect: once shown it plays its particles and goes after LIFE_TIME.</summary>
public class EffectBattle : MonoBehaviour
{
    private const float LIFE_TIME = 1f;

    private void Start()
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
        Destroy(gameObject, LIFE_TIME);
    }
}
