/*
 * While pressed, sets M.camRotAngle to 1 and raises camUIActive, and release clears both. While
 * the value is 1, CamMove moves camPole toward -0.5 on its local z.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonRotAnU:MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	public void OnPointerDown (PointerEventData eventData){
		M.camRotAngle = 1;
		M.camUIActive = true;
		Debug.Log(this.gameObject.name + " Was Clicked");
	}
	public void OnPointerUp (PointerEventData eventData){
		M.camRotAngle = 0;
		M.camUIActive = false;
	}
}
