/*
 * Each frame, an object below y = 0 is moved up 0.01 along its local y axis and its position is
 * written back, until it reaches 0 or above.
 */
using UnityEngine;

public class StoneMove : MonoBehaviour {
    public int flashTime = 0;
    private Vector3 vectorHoldUp;
    public Transform Monk;
    // Use this for initialization
    void Start() {
        vectorHoldUp = new Vector3();
    }

    // Update is called once per frame
    void Update() {
        if (transform.position.y < 0f) {
            transform.Translate(0f, 0.01f, 0f);
            vectorHoldUp.x = transform.position.x;
            vectorHoldUp.y = transform.position.y;
            vectorHoldUp.z = transform.position.z;
            transform.position = vectorHoldUp;
        }
    }
}
