/*
 * Shows or hides a group of rotation and stone controls plus a slider: once in Awake according to
 * onToggle, and then as a flip from a UI toggle callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleGUI : MonoBehaviour {
	public GameObject button02;
	public GameObject slider;
	public GameObject ButRotL;
	public GameObject ButRotR;
	public GameObject ButRotAngleU;
	public GameObject ButRotAngleD;
	public GameObject ButRotHeightU;
	public GameObject ButRotHeightD;
	public GameObject ButtonRotationU;
	public GameObject ButtonRotationD;
	public GameObject ButtonStone;
    public GameObject ButRotReset;
    public bool onToggle = false;

	// Use this for initialization
	void Awake () {
        // Only these seven objects are set here; button02 and the angle and height buttons are not
        // touched by this class.
        if (onToggle) {
            ButtonRotationD.SetActive(true);
            ButtonRotationU.SetActive(true);
            slider.SetActive(true);
            ButRotL.SetActive(true);
            ButRotR.SetActive(true);
            ButtonStone.SetActive(true);
            ButRotReset.SetActive(true);
        } else {
            ButtonRotationD.SetActive(false);
            ButtonRotationU.SetActive(false);
            slider.SetActive(false);
            ButRotL.SetActive(false);
            ButRotR.SetActive(false);
            ButtonStone.SetActive(false);
            ButRotReset.SetActive(false);
        }
	}

    /// <summary>
    /// The slider flips on its own state, while the other six controls all follow ButRotL's state,
    /// so they switch together even if one was changed elsewhere.
    /// </summary>
    public void OnValueChanged()
    {
        Debug.Log("You have clicked the toggle!");

        // activeInHierarchy is false while a parent is inactive, so in that case the slider is
        // switched on.
        if (slider.activeInHierarchy)
        {
            slider.SetActive(false);
        }
        else
        {
            slider.SetActive(true);
        }
        if (ButRotL.activeInHierarchy)
        {
            ButRotL.SetActive(false);
            ButRotR.SetActive(false);
            ButtonRotationD.SetActive(false);
            ButtonRotationU.SetActive(false);
            ButtonStone.SetActive(false);
            ButRotReset.SetActive(false);
        }
        else
        {
            ButRotL.SetActive(true);
            ButRotR.SetActive(true);
            ButtonRotationD.SetActive(true);
            ButtonRotationU.SetActive(true);
            ButtonStone.SetActive(true);
            ButRotReset.SetActive(true);
        }
    }
}
