/*
 * Each frame turns the object's forward axis away from the main camera so that it faces the view.
 */
using UnityEngine;

public class SpeechBubbleRotate : MonoBehaviour
{
    private Transform cameraTransform;

    void Start()
    {
        cameraTransform = Camera.main.transform;
    }

    void Update()
    {
        transform.rotation = Quaternion.LookRotation(transform.position - cameraTransform.position);
    }
}
