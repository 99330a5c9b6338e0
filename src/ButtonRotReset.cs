/*
 * Selects camera preset 1 in M.camRotation and resets the dolly's rotation to identity.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonRotReset:MonoBehaviour{
	public Transform camDolly;
	void Start(){
		
	}
	
	void Update(){
		
	}
	public void OnClick(){
		M.camRotation = 1;
		camDolly.rotation = Quaternion.identity;
	}
}
