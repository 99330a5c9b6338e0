/*
 * Drives a raked-sand interaction from the mouse and keyboard. Each frame, Update casts a ray from
 * the cursor and, depending on M.rakeMove, either eases the rake toward the hit point or also
 * turns it to face that point, and it picks a cursor image from what the ray hit. While the left
 * button, LeftControl or UpArrow is held, HandleInput presses a row of spike points into the
 * MeshDeformer under the cursor and uploads the changed vertices. Other keys flip the rake, clear
 * the mesh, save heights or start the graph, and ChangeSpikes resizes the rake from a UI value.
 */
using System;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RakeInput : MonoBehaviour {
    public DialogueSystemTrigger dsTrigger;

    public AudioSource aud;
    public AudioClip rakeSound;

    /// <summary>
    /// Number of spike points on each side of the rake centre, counting the centre once;
    /// HandleInput presses 2 * spikes - 1 points in total.
    /// </summary>
    public int spikes = 5;
    private Ray uniRay;
    private RaycastHit hit;
    /// <summary>
    /// Stays null until HandleInput finds a MeshDeformer, so the Delete, F2, F3 and evaluation
    /// paths do nothing before the first successful rake stroke.
    /// </summary>
    private MeshDeformer deformer;
    public MeshDeformer deformerOld;
    /// <summary>
    /// Sign that alternates between neighbouring spike presses; HandleInput toggles it an even
    /// number of times per call, so it always ends at its starting value.
    /// </summary>
    private int dirPress = -1;


    public float spikeDistance;

    /// <summary>
    /// Fixed 0.01 lift on y added to every movement step.
    /// </summary>
    private Vector3 posOffset;
    public GameObject[] spikeBoltsL;
    public GameObject[] spikeBoltsR;
    public Transform[] queer;

    public Transform rotHelper;

    private Vector3 worldPosition;



    public bool flippedRake;

    //*****MOVE RAKE STUFF*******//


    public Transform rake;
    public BoxCollider rakeCollider;
    private Vector3 colliderDim;
    private Vector3 smoothingVector;
    private Vector3 targetPos;
    public float speed;
    public Text message;


    /// <summary>
    /// Hotspot used for the custom cursor images, and for the non-WebGL branches.
    /// </summary>
    public Vector2 hotSpot = Vector2.zero;

    // Variables for the Save vertices
    private bool copyHights;
    private string timeStamp;

    public Texture2D[] cursorTexture;
    public CursorMode cursorMode = CursorMode.Auto;

   
    public bool evalStart;

    public float wait;

    public bool play;

    
    void Start() {
        aud = GetComponent<AudioSource>();
        posOffset = new Vector3(0, 0.01f, 0);
        targetPos = new Vector3();
        colliderDim = rakeCollider.size;
    }

    /// <summary>
    /// Cursor position from the previous frame, written at the end of Update so the rotation step
    /// can tell whether the mouse moved.
    /// </summary>
    private float[] mouse = new float[2];

    void Update() {
        // While disabled, this frame's raycasts, including the one in HandleInput, cannot hit the
        // rake's own box; it is enabled again after input handling.
        rakeCollider.enabled = false;
        uniRay = Camera.main.ScreenPointToRay(
            new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));


        // Mode 0: the rake only slides toward the cursor and is turned by the scroll wheel or
        // arrow keys; other modes also turn it to face the cursor.
        if (M.rakeMove == 0) {
            
            if (Physics.Raycast(uniRay, out hit)) {
                // Offset from the rake to the hit point; HandleInput also reads its length to
                // decide whether to play the rake sound.
                smoothingVector = hit.point - transform.position;
                // Hovering a collider tagged "master" shows cursor image 2, and releasing the left
                // button there starts the evaluation.
                if (hit.collider.tag.Equals("master")) {
                    Cursor.SetCursor(cursorTexture[2], hotSpot, cursorMode);
                    if (Input.GetMouseButtonUp(0)) {
                        StartEvaluation();
                        Debug.Log("Evaluation started");
                    }
                        

                }

                else {
                    // The rake follows only when the hit point is below 0.3 on y. Each frame it
                    // covers 7 * deltaTime of the remaining gap, for example 0.112 of a 1-unit gap
                    // at 0.016 s per frame, plus the fixed lift.
                    if (hit.point.y < 0.3f) {
                        transform.position += smoothingVector * Time.deltaTime * 7 + posOffset;


                        // Custom cursor images are used outside WebGL; on WebGL the cursor is set
                        // to null.
                        if (Application.platform != RuntimePlatform.WebGLPlayer) {
                            Cursor.SetCursor(cursorTexture[0], hotSpot, cursorMode);
                        }
                        else {
                            Cursor.SetCursor(null, hotSpot, cursorMode);

                        }




                    } else {
                        if (Application.platform != RuntimePlatform.WebGLPlayer) {
                            Cursor.SetCursor(cursorTexture[1], hotSpot, cursorMode);
                        }
                        else {
                            Cursor.SetCursor(null, hotSpot, cursorMode);

                        }
                    }
                }

            }

        } else {
            if (Physics.Raycast(uniRay, out hit)) {
                targetPos = hit.point;
                // Movement and turning happen only when the hit point differs from the rake on
                // both x and z.
                if (targetPos.x != transform.position.x && targetPos.z != transform.position.z) {
                    smoothingVector = targetPos - transform.position;
                    Vector3 eulers;

                    if (hit.point.y < 0.3f) {
                        transform.position += smoothingVector * Time.deltaTime * 7 + posOffset;

                        // The rake turns only while the right button is up and the cursor has
                        // moved more than 0.01 pixels on either axis since the last frame.
                        if (!Input.GetMouseButton(1)) {
                            if (Mathf.Abs(mouse[0] - Input.mousePosition.x) > 0.01f || Mathf.Abs(mouse[1] - Input.mousePosition.y) > 0.01f) {
                                // rotHelper is placed at the rake and aimed at the target, the
                                // rake's rotation is blended 30% toward it, and then only the new
                                // yaw is kept, so the rake's existing pitch and roll, including a
                                // flip, are restored.
                                rotHelper.position = transform.position;
                                rotHelper.LookAt(targetPos);
                                eulers = transform.rotation.eulerAngles;
                                transform.rotation = Quaternion.Lerp(transform.rotation, rotHelper.rotation, 0.3f);
                                eulers.y = transform.rotation.eulerAngles.y;
                                transform.rotation = Quaternion.Euler(eulers);
                            }
                        }
                        

                        if (hit.collider.tag.Equals("master")) {
                            if (Application.platform != RuntimePlatform.WebGLPlayer) {
                                Cursor.SetCursor(cursorTexture[2], hotSpot, cursorMode);
                            }
                            else {
                                Cursor.SetCursor(null, Vector2.zero, cursorMode);

                            }
                            if (Input.GetMouseButtonUp(0)) {
                                StartEvaluation();
                            }

                        }

                        else {

                            if (Application.platform != RuntimePlatform.WebGLPlayer) {
                                Cursor.SetCursor(cursorTexture[0], hotSpot, cursorMode);
                            }
                            else {
                                Cursor.SetCursor(null, Vector2.zero, cursorMode);

                            }



                        }


                    } else {

                        if (hit.collider.tag.Equals("master")) {
                            if (Application.platform != RuntimePlatform.WebGLPlayer) {
                                Cursor.SetCursor(cursorTexture[2], hotSpot, cursorMode);
                            }
                            else {
                                Cursor.SetCursor(null, Vector2.zero, cursorMode);

                            }
                            if (Input.GetMouseButtonUp(0)) {
                                StartEvaluation();
                            }

                        }

                        else {

                            if (Application.platform != RuntimePlatform.WebGLPlayer) {
                                Cursor.SetCursor(cursorTexture[1], hotSpot, cursorMode);
                            }
                            else {
                                Cursor.SetCursor(null, Vector2.zero, cursorMode);

                            }




                        }


                    }
                    
                }
            }
        }

        // Pressing sand needs the camera UI to be off, the left button, LeftControl or UpArrow
        // held, and M.state equal to M.RAKE.
        if (!M.camUIActive) {
            if (Input.GetMouseButton(0) || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.UpArrow)) {
                if (M.state == M.RAKE) {


                    HandleInput();

                }

            }
        }

        // Delete sets the z of every vertex in the current deformer's Vertix array to 0 and
        // uploads the result to DaMesh.
        if (Input.GetKey(KeyCode.Delete) && deformer) {
            for (int i = 0; i < deformer.Vertix.Length; i++) {
                deformer.Vertix[i].z = 0;
            }

            deformer.DaMesh.vertices = deformer.Vertix;
            deformer.DaMesh.RecalculateNormals();
        }

        rakeCollider.enabled = true;
        // Flips on release of the middle button or DownArrow, so a held key flips only once.
        if (Input.GetMouseButtonUp(2) || Input.GetKeyUp(KeyCode.DownArrow)) {
            FlipRake();
        }

        if (M.rakeMove == 0) {
            // Rotates the rake by speed degrees per second about its y axis: scrolling up or
            // RightArrow turns one way, scrolling down or LeftArrow the other.
            if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKey(KeyCode.RightArrow)) {
                transform.Rotate(0, speed * Time.deltaTime, 0);
            } else if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKey(KeyCode.LeftArrow)) {
                transform.Rotate(0, -speed * Time.deltaTime, 0);
            }
        }



        // Runs one frame after F2, because this block comes before the F2 check in Update. The
        // message is then hidden and cleared.
        if (copyHights) { 
                deformer.WriteVertexHights(timeStamp);
                message.text = "Finished Copying";
                message.enabled = false;
                message.text = string.Empty;
                copyHights = false; 
        }

        if (Input.GetKeyUp(KeyCode.F2)) {
            if (deformer) {
                message.text = "Saving " + deformer.DaMesh.vertexCount + " Mesh Heights to file ...";
                message.enabled = true;
                copyHights = true;
                DateTime date = DateTime.Now;
                // Timestamp in year-month-day_hour-minute-second form, passed to
                // WriteVertexHights.
                timeStamp = date.ToString("yyyy-MM-dd_HH-mm-ss");
            }

        }

        if (Input.GetKeyUp(KeyCode.F3)) {
            if (deformer) {
                Debug.Log("Starting Graph");
                deformer.StartGraph();
            }

        }

        mouse[0] = Input.mousePosition.x;
        mouse[1] = Input.mousePosition.y;
    }

    

    /// <summary>
    /// Does nothing unless play is true. It presses every spike point into the deformer under the
    /// cursor, then uploads all vertex changes at once.
    /// </summary>
    private void HandleInput() {
        if (!play) {
            return;
        } 
            if (Physics.Raycast(uniRay, out hit)) {
                // If the hit collider has no MeshDeformer, the last one found is reused. This
                // keeps a stroke going when the ray lands on something else.
                deformer = hit.collider.GetComponent<MeshDeformer>();
                if (deformer == null) {
                    deformer = deformerOld;
                } else {
                    deformerOld = deformer;
                }

                // The first stroke on a deformer whose plane shows matVertex switches it to
                // matToon.
                if (deformer && deformer.plane.material == deformer.matVertex) {
                    deformer.plane.material = deformer.matToon;
                }

                if (deformer) {
                    // Pressing needs the rake to be less than 0.3 above the hit point.
                    if (transform.position.y - hit.point.y < 0.3f) {
                        // The sound starts only when the rake moved far enough (offset longer than
                        // 0.05) and no clip is playing, so it is not restarted every frame.
                        if (smoothingVector.magnitude > 0.05f && !aud.isPlaying) {
                            aud.Play();
                        }

                        Vector3 pos;
                        // Right side, from the centre out: offsets 0, d, 2d, ... (d =
                        // spikeDistance), with the direction alternating. With spikes = 5 the
                        // signs at 0, d, 2d, 3d, 4d are +, -, +, -, +, starting from dirPress =
                        // -1.
                        for (int i = 0; i < spikes; i++) {
                            pos = transform.position + transform.right * spikeDistance * i;
                            deformer.press_sand(pos, -dirPress, flippedRake, deformer.FLOAT_CLAMP_RADIUS,
                                deformer.FORCE_FACTOR, deformer.MAX_DEPTH);
                            dirPress = -dirPress;
                        }

                        // This extra toggle, together with the toggle at the top of each pass
                        // below, makes the left side mirror the right. With spikes = 5 the offsets
                        // -d to -4d get -, +, -, +. The total of 2 * spikes toggles returns
                        // dirPress to its starting value.
                        dirPress = -dirPress;
                        for (int i = 1; i < spikes; i++) {
                            dirPress = -dirPress;
                            pos = transform.position + transform.right * spikeDistance * (-i);
                            deformer.press_sand(pos, -dirPress, flippedRake, deformer.FLOAT_CLAMP_RADIUS,
                                deformer.FORCE_FACTOR, deformer.MAX_DEPTH);
                        }


                        // Vertix is written back to the mesh and normals are rebuilt once, after
                        // all presses.
                        deformer.DaMesh.vertices = deformer.Vertix;
                        deformer.DaMesh.RecalculateNormals();
                    }
                }
            }
        


        
    }


    /// <summary>
    /// Maps slider values 1 to 6 to 1, 3, 5, 7, 9 or 11 spikes (2 * value - 1). Each side shows
    /// value - 1 bolts, scales queer[0] and queer[1] on z and widens the collider on x. Any other
    /// value leaves everything unchanged. spikeBoltsR is read with spikeBoltsL's indices, so it
    /// needs at least as many entries.
    /// </summary>
    public void ChangeSpikes(int value) {
        Vector3 scale = new Vector3(1, 1, 1);
        switch (value) {
            case 1:
                spikes = 1;
                for (int i = 0; i < spikeBoltsL.Length; i++) {
                    spikeBoltsL[i].SetActive(false);
                    spikeBoltsR[i].SetActive(false);
                }

                scale.z = 0.04f;
                queer[0].localScale = scale;
                queer[1].localScale = scale;
                colliderDim.x = 0.05f;
                rakeCollider.size = colliderDim;
                break;
            case 2:
                spikes = 3;
                for (int i = 0; i < spikeBoltsL.Length; i++) {
                    if (i == 0) {
                        spikeBoltsL[i].SetActive(true);
                        spikeBoltsR[i].SetActive(true);
                    } else {
                        spikeBoltsL[i].SetActive(false);
                        spikeBoltsR[i].SetActive(false);
                    }
                }

                scale.z = 0.28f;
                queer[0].localScale = scale;
                queer[1].localScale = scale;
                colliderDim.x = 0.2f;
                rakeCollider.size = colliderDim;
                break;
            case 3:
                spikes = 5;
                for (int i = 0; i < spikeBoltsL.Length; i++) {
                    if (i < 2) {
                        spikeBoltsL[i].SetActive(true);
                        spikeBoltsR[i].SetActive(true);
                    } else {
                        spikeBoltsL[i].SetActive(false);
                        spikeBoltsR[i].SetActive(false);
                    }
                }

                scale.z = 0.5f;
                queer[0].localScale = scale;
                queer[1].localScale = scale;
                colliderDim.x = 0.38f;
                rakeCollider.size = colliderDim;
                break;
            case 4:
                spikes = 7;
                for (int i = 0; i < spikeBoltsL.Length; i++) {
                    if (i < 3) {
                        spikeBoltsL[i].SetActive(true);
                        spikeBoltsR[i].SetActive(true);
                    } else {
                        spikeBoltsL[i].SetActive(false);
                        spikeBoltsR[i].SetActive(false);
                    }
                }

                scale.z = 0.7f;
                queer[0].localScale = scale;
                queer[1].localScale = scale;
                colliderDim.x = 0.52f;
                rakeCollider.size = colliderDim;
                break;
            case 5:
                spikes = 9;
                for (int i = 0; i < spikeBoltsL.Length; i++) {
                    if (i < 4) {
                        spikeBoltsL[i].SetActive(true);
                        spikeBoltsR[i].SetActive(true);
                    } else {
                        spikeBoltsL[i].SetActive(false);
                        spikeBoltsR[i].SetActive(false);
                    }
                }

                scale.z = 0.9f;
                queer[0].localScale = scale;
                queer[1].localScale = scale;
                colliderDim.x = 0.68f;
                rakeCollider.size = colliderDim;
                break;
            case 6:
                spikes = 11;
                for (int i = 0; i < spikeBoltsL.Length; i++) {
                    spikeBoltsL[i].SetActive(true);
                    spikeBoltsR[i].SetActive(true);
                }

                scale.z = 1.15f;
                queer[0].localScale = scale;
                queer[1].localScale = scale;
                colliderDim.x = 0.85f;
                rakeCollider.size = colliderDim;
                break;
        }
    }


    /// <summary>
    /// Toggles the flag passed to press_sand and turns the rake model 180 degrees about x, so the
    /// flag matches what is shown.
    /// </summary>
    public void FlipRake() {
        flippedRake = !flippedRake;
        rake.transform.Rotate(180, 0, 0);
    }

    void OnCollisionEnter(Collision coll) {
        if (coll.transform.tag.Equals("master")) {
            Debug.Log("Met Master");
        }
    }

    /// <summary>
    /// Needs a deformer already found and the cooldown to have passed. Each start blocks the next
    /// for 10 seconds.
    /// </summary>
    private void StartEvaluation() {
        if (deformer != null && wait < Time.time) {
            Debug.Log("Starting Graph");

            dsTrigger.enabled = true;
            evalStart = true;

            wait = Time.time + 10;
            deformer.StartGraph();
        }
    }
}
