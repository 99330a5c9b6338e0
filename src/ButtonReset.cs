/*
 * Holds references to a count text, a shockwave particle system and an audio clip, but OnClick has
 * an empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonReset:MonoBehaviour{
	public Text count;
	public ParticleSystem shockwave;
	public AudioClip andAgain;
	
	public void OnClick(){
	}
}
