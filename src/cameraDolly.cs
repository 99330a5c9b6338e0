/*
 * Each frame copies this object's world position and world Euler rotation into locPos and locRot.
 */
using UnityEngine;

public class cameraDolly:MonoBehaviour{
	public Vector3 locPos;
	public Vector3 locRot;
	void Start(){
		
	}
	
	void Update(){
		locPos = this.transform.position;
		locRot = this.transform.rotation.eulerAngles;
	}
}
