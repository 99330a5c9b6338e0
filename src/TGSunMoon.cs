/*
 * At start, positions the directional light, the sun and the moon from the local clock hour. The
 * light's yaw is 58 degrees plus 10 degrees per hour.
 */
using UnityEngine;

public class TGSunMoon:MonoBehaviour{
	public Transform sunStart;
	public Transform sun;
	public Transform moonStart;
	public Transform moon;
	public Transform dirLight;
	void Start(){
		int checkTime = System.DateTime.Now.Hour;
		dirLight.rotation = Quaternion.Euler(new Vector3(dirLight.rotation.eulerAngles.x,58+checkTime*10,dirLight.rotation.eulerAngles.z));
		if(checkTime<=12){
			// Integer division applies here, so hour 12 moves the sun by 40 right and 11 up, and
			// 18 gives 60 and 5.
			sun.Translate(checkTime*80/24,checkTime*23/24,0f);
		}else{
			sun.Translate(checkTime*80/24,(24-checkTime)*23/24,0f);
		}
		if(checkTime>=22 || checkTime<=6){
			// Runs between 22:00 and 06:00. Integer Random.Range excludes its maximum, so x falls
			// in -72 to -1 and y in 1 to 12.
			moon.localPosition = new Vector3(Random.Range(-72,0),Random.Range(1,13),0f);
		}
	}
	void Update(){
		
	}
}
