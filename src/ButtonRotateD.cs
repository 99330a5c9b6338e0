/*
 * Each click lowers M.camRotation by one, but not below -1. CamMove treats any value at or below 0
 * as preset 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonRotateD:MonoBehaviour{
	void Start(){
		
	}
	
	void Update(){
		
	}
	public void OnClick(){
		M.camRotation -= 1;
		if(M.camRotation <= -1){
			M.camRotation = -1;
		}
	}
}
