/*
 * Passes the slider's value, truncated to an int, to ChangeSpikes on the RakeInput found on the
 * object named "Monk" at Start. Values outside 1 to 6 leave the rake unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISlider : MonoBehaviour {
	public Slider slider;
	private RakeInput rakeInput;
	
	// Use this for initialization
	void Start () {
		
		rakeInput = GameObject.Find("Monk").GetComponent<RakeInput>();
    }

	public void OnValueChanged(){
		Debug.Log("Slider Value changed:" + slider.value);
		
		rakeInput.ChangeSpikes((int)slider.value);
	}
}
