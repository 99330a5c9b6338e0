/*
 * Drives an orbit camera every frame. It is built from a dolly that the camera looks at, a
 * camJoint whose local height sets elevation, and a camPole whose local z sets distance. Static
 * values in M are written by the UI buttons: they pick one of three fixed presets and hold rotate,
 * height and distance input, which is combined with the WASD, QE, RF and TG keys. A preset is
 * applied only when M.camRotation differs from the last one applied. All positions are clamped
 * before the camera turns toward the dolly.
 */
using UnityEngine;

public class CamMove:MonoBehaviour{
	public Vector3 lastPos;
	public Quaternion lastRot;
	public bool topDown;
	public float rotActive;
	
	public Transform dolly;
	public float speed;
    public float bounds;
	public Transform camJoint;
	public Transform camPole;
	
	/// <summary>
	/// This is the last preset applied, and it starts at 1. Any other starting M.camRotation
	/// applies its preset on the first Update.
	/// </summary>
	int camRotChange = 1;
	Vector3 locPos,locRot;
	void Start(){
		lastPos = transform.position;
		lastRot = transform.rotation;
	}
	
	void Update(){
		if(camRotChange != M.camRotation){
			Vector3 setRotVec = new Vector3(0f,0f,0f);
			// Values at or below 0 are written back as 0, so -1 from ButtonRotateD becomes preset
			// 0 and M.camRotation stays within 0 to 2.
			if(M.camRotation <= 0){
				M.camRotation = 0;
				camRotChange = 0;
				
				//cam1
				setRotVec.x = 0f;
				setRotVec.y = 0f;
				setRotVec.z = -0.5f;
				camPole.localPosition = setRotVec;
				
				setRotVec.x = 0f;
				setRotVec.y = 10f;
				setRotVec.z = 0f;
				camJoint.localPosition = setRotVec;
				//cam1
			}else if(M.camRotation == 1){
				camRotChange = M.camRotation;
				
				//cam2
				setRotVec.x = 0f;
				setRotVec.y = 0f;
				setRotVec.z = -7.64f;
				camPole.localPosition = setRotVec;
				
				setRotVec.x = 0f;
				setRotVec.y = 7.22f;
				setRotVec.z = 0f;
				camJoint.localPosition = setRotVec;
				//cam2
			}else if(M.camRotation >= 2){
				// Values above 2, such as the 3 ButtonRotateU allows, are stored back as 2 and
				// recorded.
				camRotChange = M.camRotation = 2;
				
				//cam3
				setRotVec.x = 0f;
				setRotVec.y = 0f;
				setRotVec.z = -8.7f;
				camPole.localPosition = setRotVec;
				
				setRotVec.x = 0f;
				setRotVec.y = 1.3f;
				setRotVec.z = 0f;
				camJoint.localPosition = setRotVec;
				//cam3
			}
		}
		
		if(Input.GetKey("w")){
			dolly.Translate(0, 0, speed * Time.deltaTime);
		}
		if(Input.GetKey("s")){
			dolly.Translate(0, 0, -speed * Time.deltaTime);
		}
		if(Input.GetKey("d")){
			dolly.Translate(speed * Time.deltaTime, 0, 0);
		}
		if(Input.GetKey("a")){
			dolly.Translate(-speed * Time.deltaTime, 0, 0);
		}
		
		// Keeps the dolly inside a square of half-width bounds on x and z. For example, with
		// bounds 5 an x of 6.2 is set to 5.
		if(dolly.position.x > bounds){
            dolly.position = new Vector3(bounds, dolly.position.y, dolly.position.z);
		}else if(dolly.position.x < -bounds){
            dolly.position = new Vector3(-bounds, dolly.position.y, dolly.position.z);
		}

		if(dolly.position.z > bounds){
            dolly.position = new Vector3(dolly.position.x, dolly.position.y, bounds);
		}else if(dolly.position.z < -bounds){
            dolly.position = new Vector3(dolly.position.x, dolly.position.y, -bounds);
		}
		
		// Keys and held UI buttons both rotate the dolly, at a yaw rate of speed times 50 degrees
		// per second.
		if(Input.GetKey("e") || M.camRotDir == 1){
			dolly.Rotate(0f, speed*50f*Time.deltaTime , 0);
		}
		if(Input.GetKey("q") || M.camRotDir == -1){
			dolly.Rotate(0f, -speed*50f*Time.deltaTime , 0);
		}
		if(Input.GetKey("f") || M.camRotHeight == -1){
			camJoint.Translate(0, -speed * Time.deltaTime, 0);
		}else if(Input.GetKey("r") || M.camRotHeight == 1){
			camJoint.Translate(0, speed * Time.deltaTime, 0);
		}
		
		// Clamps camJoint's local height to between 0.5 and 10, and this also resets its local x
		// and z to 0.
		if(camJoint.localPosition.y<0.5f){
			camJoint.localPosition = new Vector3(0f,0.5f,0f);
		}else if(camJoint.localPosition.y>10){
			camJoint.localPosition = new Vector3(0f,10f,0f);
		}
		
		if(Input.GetKey("t") || M.camRotAngle == 1){
			camPole.Translate(0,0,speed*Time.deltaTime);
		}else if(Input.GetKey("g") || M.camRotAngle == -1){
			camPole.Translate(0,0,-speed*Time.deltaTime);
		}
		// Keeps camPole's local z between -10 and -0.5 while leaving its x and y unchanged.
		if(camPole.transform.localPosition.z > -0.5f){
			camPole.transform.localPosition = new Vector3(camPole.transform.localPosition.x,camPole.transform.localPosition.y,-0.5f);
		}else if(camPole.transform.localPosition.z < -10){
			camPole.transform.localPosition = new Vector3(camPole.transform.localPosition.x,camPole.transform.localPosition.y,-10f);
		}
		
		// Runs after every move and clamp, so the camera aims using this frame's final positions.
		transform.LookAt(dolly);
	}
}
