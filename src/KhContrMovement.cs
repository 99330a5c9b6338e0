/*
 * Moves the walking figure for kinhin. It starts in the standing animation at speed 0.2. After 3
 * seconds it becomes ready, sets the animator speed to 1 and crossfades into the walk. While
 * moving is set, it drifts forward along its local z axis. LeftStep and RightStep count a step,
 * freeze the animator and stop movement, and KhControl or KhContrMaster restart it.
 */
using UnityEngine;

public class KhContrMovement : MonoBehaviour
{
    public Animator anim;
    public bool readyState;
    float milliseconds;
    public float animSpeed;
    public bool moving;
    /// <summary>
    /// Starts true so the readiness countdown runs from the first frame.
    /// </summary>
    public bool readyTrigger = true;
    public int steps;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.speed = 0.2f;
        anim.Play("KinhinStand");

    }

    // Update is called once per frame
    void Update()
    {
        if (!readyState)
        {
            if (readyTrigger)
            {
                milliseconds += Time.deltaTime * 100;
                // At 100 per second, 300 hundredths is 3 seconds.
                if (milliseconds > 300)
                {
                    readyState = true;
                    readyTrigger = false;
                    anim.speed = animSpeed;
                    anim.speed = 1;
                    anim.CrossFade("Kinhin", 2.0f);
                }

            }
        }
        else if (moving)
        {
            // Moves 0.05 units per second along local z, and only while moving is set.
            transform.Translate(0, 0, 0.05f * Time.deltaTime);
            
        }
    }
    /// <summary>
    /// Zero animator speed is the paused state that KhControl and KhContrMaster wait for. The steps
    /// count is compared with stepsToGo to end the walk.
    /// </summary>
    void LeftStep()
    {
        steps++;
        anim.speed = 0;
        moving = false;
        Debug.Log("Left Foot");
    }
   void RightStep()
    {
        steps++;
        anim.speed = 0;
        moving = false;
        Debug.Log("Right Foot");
    }   
}
