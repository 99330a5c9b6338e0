/*
 * Holds a monkHead reference and implements the pointer down and up interfaces, but Start and both
 * handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonColor:MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	public GameObject monkHead;
	
	public void Start(){
		
	}
	
	public void OnPointerDown (PointerEventData eventData){
		
	}
		
	public void OnPointerUp (PointerEventData eventData){
		
	}
}
