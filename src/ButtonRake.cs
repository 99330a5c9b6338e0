/*
 * On click, forwards to FlipRake on the linked RakeInput.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonRake:MonoBehaviour{
	public RakeInput rakeInput;
	
	public void OnClick(){
		rakeInput.FlipRake();
	}
}
