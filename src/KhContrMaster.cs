using UnityEngine;

/// <summary>
/// Walking-meditation master: resumes each step after stepDelay seconds and stops after stepsToGo
/// steps.
/// </summary>
public class KhContrMaster : MonoBehaviour
{
    public Transform monk;

    KhContrMovement mov;

    public float count;

    public int stepsToGo;

    public float stepDelay = 1;

    // Use this for initialization
    void Start()
    {
        mov = GetComponent<KhContrMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // anim.speed of 0 means a footstep event paused the walk.
        if (mov.readyState && mov.anim.speed == 0)
        {
            count += 1 * Time.deltaTime;
            Debug.Log(count);
            if (count > stepDelay)
            {
                mov.anim.speed = mov.animSpeed;
                mov.moving = true;
                count = 0;
            }
        }
        // Runs every frame once the limit is passed; the crossfade starts on the first of them.
        if (mov.steps > stepsToGo)
        {
            if (mov.readyState) mov.anim.CrossFade("StandArmsCrossed",1.0f);
            mov.readyState = false;
            transform.LookAt(monk);
            mov.anim.speed = 1;
        }

    }

}
