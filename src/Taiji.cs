/*
 * Keeps the object's height at 0 every frame while leaving x and z free, and copies the speed
 * field into the Animator whenever they differ.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Taiji : MonoBehaviour {
    private Animator anim;
    private Vector3 pos0;
    public float speed = 1;

    void Start() {
        anim = GetComponent<Animator>();
        anim.speed = 1.0f;
        pos0 = new Vector3(0, 0, 0);
    }

    void Update() {
        pos0.x = transform.position.x;
        pos0.z = transform.position.z;
        transform.position = pos0;
        if (anim.speed != speed) {
            anim.speed = speed;
        }
    }

    IEnumerator waitAWhile() {
        yield return new WaitForSeconds(2);
    }
}
