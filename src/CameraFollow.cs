using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;
    public float smoothing = 1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        var newPosition = target.transform.position + offset;
        // Lerps by a fraction that scales with time step; a smoothing of 1 covers about 2% of the
        // gap per 0.02-second step.
        transform.position = Vector3.Lerp(transform.position, newPosition, smoothing * Time.deltaTime);
    }
}
