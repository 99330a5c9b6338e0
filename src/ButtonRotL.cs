/*
 * While pressed, sets M.camRotDir to -1 and raises camUIActive, and release clears both. While the
 * value is -1, CamMove turns the dolly negatively about the y axis.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonRotL:MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	public void OnPointerDown (PointerEventData eventData){
		M.camRotDir = -1;
		M.camUIActive = true;
		Debug.Log(this.gameObject.name + " Was Clicked");
	}
	public void OnPointerUp (PointerEventData eventData){
		M.camRotDir = 0;
		M.camUIActive = false;
	}
}
