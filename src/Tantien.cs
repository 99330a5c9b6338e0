/*
 * Scales the child particle system by concentration plus correct resets times 0.1, clamping start
 * speed to 0.3–60 and particle count to 3–30; a sum of 50 gives speed 5 and 5 particles.
 */
using UnityEngine;

public class Tantien : MonoBehaviour
{
    // PRIVATE
    private ParticleSystem tantien;
    private float mod;

    void Start()
    {
        tantien = GetComponentInChildren<ParticleSystem>();
        mod = 0.1f;
    }

    void Update()
    {
        if (!MedM.ready) return;

        tantien.startSpeed = Mathf.Clamp((MedM.concentration+MedM.countcorrect) * mod, 0.3f, 60f);
        tantien.maxParticles = Mathf.Clamp(Mathf.RoundToInt((MedM.concentration+MedM.countcorrect) * mod), 3, 30);
    }
}
