/*
 * Reads player input for kinhin. While the figure is ready and paused between steps, holding the
 * left mouse button starts the next step at animSpeed.
 */
using UnityEngine;

public class KhControl : MonoBehaviour
{

    KhContrMovement mov;

    /// <summary>
    /// Applied squared, so each frame raises the speed by about 1.17 times.
    /// </summary>
    float accelerate = 1.08f;

    // Use this for initialization
    void Start()
    {
        mov = GetComponent<KhContrMovement>();
    }

    // Update is called once per frame
    void Update()
    {

        if (mov.readyState)
        {
            if (mov.anim.speed == 0)
            {
                if (Input.GetMouseButton(0))
                {
                    // A paused figure normally has moving cleared by its step handler, so this
                    // first branch resumes the walk.
                    if (!mov.moving)
                    {
                        mov.anim.speed = mov.animSpeed;
                        mov.moving = true;
                    }
                    else
                    {
                        // If moving is still set while paused, speed is first raised back to
                        // animSpeed and then multiplied.
                        if (mov.anim.speed < mov.animSpeed)
                        {
                            mov.anim.speed = mov.animSpeed;
                        }
                        mov.anim.speed *= accelerate * accelerate;
                    }
                }
            }

        }
    }

}
