/*
 * Toggles the shared M.rakeMove between 0 and 1 on each click and shows the matching control
 * label. Start shows the label for the value already set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonControl:MonoBehaviour{
	public Text text;
	public Text help;
	public Text help2;
	public Text helpS;
	public Text helpS2;
	void Start(){
		if(M.rakeMove==0){
			text.text = "Control:\nNormal";
		}else if(M.rakeMove==1){
			text.text = "Control:\nSimple";
		}
	}
	
	void Update(){
		
	}
	public void OnClick(){
		M.rakeMove += 1;
		// Any value above 1 wraps to 0, so the setting alternates Normal, Simple, Normal.
		if(M.rakeMove>1){
			M.rakeMove = 0;
		}
		if(M.rakeMove==0){
			text.text = "Control:\nNormal";
		}else if(M.rakeMove==1){
			text.text = "Control:\nSimple";
		}
	}
}
