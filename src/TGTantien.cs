/*
 * Each frame sets the child particle system's start speed and maximum particles from MTG awareness
 * times 0.01, clamped to 0.3–60 and 3–30.
 */
using UnityEngine;

public class TGTantien:MonoBehaviour{
	ParticleSystem tantien;
	float mod;
	void Start(){
		tantien = GetComponentInChildren<ParticleSystem>();
		mod = 0.01f;
	}
	
	void Update(){
		tantien.startSpeed = Mathf.Clamp(MTG.stats[MTG.AWARE]*mod,0.3f,60);
		tantien.maxParticles = Mathf.Clamp(Mathf.RoundToInt(MTG.stats[MTG.AWARE]*mod),3,30);
	}
}
