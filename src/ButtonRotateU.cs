/*
 * Each click raises M.camRotation by one, capped at 3. CamMove reduces values of 2 or more to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonRotateU:MonoBehaviour{
	void Start(){
		
	}
	
	void Update(){
		
	}
	public void OnClick(){
		M.camRotation += 1;
		if(M.camRotation >= 3){
			M.camRotation = 3;
		}
	}
}
