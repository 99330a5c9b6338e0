/*
 * Starts and ends one timed meditation. Once MedM.ready turns true, it shows the breath, attention
 * and tantien objects and turns mediTime from a duration into an end time; for example, 20 seconds
 * set by MediLevels with ready reached at 12 gives an end time of 32.
 */
using UnityEngine;

public class MediControl : MonoBehaviour
{
    // PUBLIC
    public MediMovement mediMov;
    public GameObject PointBreath,PointAttention,attentionParticles,Tantien;
    private bool ready;
    public bool play;
    public float mediTime;

    void Start()
    {
        MedM.ready = false;
        attentionParticles.SetActive(true);   
        MedM.breathcount = -1;
        mediMov.readyTrigger = true;
    }

    void Update()
    {
        if (!ready)
        {
            if (MedM.ready)
            {
                PointBreath.SetActive(true); PointAttention.SetActive(true); Tantien.SetActive(true); ready = true; play = true;
                mediTime += Time.time;
                Debug.Log("MEDI START: "+mediTime);
            }
        }
        else if (ready && !MedM.ready) ready = false;


        // At the end it plays the closing sit clip and clears MedM.ready, which halts Attention,
        // Breath, Controller and Tantien.
        if (play && mediTime < Time.time) { mediMov.anim.CrossFadeInFixedTime("SitLookDown", 1f); play = false; PointBreath.SetActive(false); PointAttention.SetActive(false); Tantien.SetActive(false); attentionParticles.SetActive(false); MedM.ready = false;
            Debug.Log("MEDI END "+mediTime);
        }

    }
}
