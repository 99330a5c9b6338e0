/*
 * Each click applies the current material to every plane renderer, then advances matNr and wraps
 * to 0 after the last material. The pointer handlers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Button01:MonoBehaviour, IPointerDownHandler, IPointerUpHandler{
	public MeshRenderer[] plane;
	public Material[] material;
	public int matNr;
	
	public void OnPointerDown (PointerEventData eventData){
		
	}
		
	public void OnPointerUp (PointerEventData eventData){
		
	}
	
	public void OnClick(){
		for(int q = 0; q<plane.Length; q++){
			plane[q].material = material[matNr];
		}
		
		// With three materials, matNr cycles 0, 1, 2, 0 over successive clicks.
		matNr+=1;
		if(matNr>(material.Length-1)){
			matNr=0;
		}
	}
}
