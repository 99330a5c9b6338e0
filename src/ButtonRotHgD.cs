/*
 * While pressed, sets M.camRotHeight to 1 and raises camUIActive, and release clears both. While
 * the value is 1, CamMove raises camJoint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonRotHgD:MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	public void OnPointerDown (PointerEventData eventData){
		M.camRotHeight = 1;
		M.camUIActive = true;
	}
	public void OnPointerUp (PointerEventData eventData){
		M.camRotHeight = 0;
		M.camUIActive = false;
	}
}
