/*
 * Toggles shadows on each light in l: lights with soft or hard shadows lose them, and lights
 * without shadows get soft shadows, so hard-shadowed lights come back as soft.
 */
using UnityEngine;
using UnityEngine.UI;


public class ToggleGfx : MonoBehaviour {
    public Light[] l;

    public void Start () {
		
	}

    public void OnValueChanged()
    {
        Debug.Log("You have clicked the Gfx toggle!");
        for(int i = 0; i < l.Length; i++) {
            if (l[i].shadows == LightShadows.Soft || l[i].shadows == LightShadows.Hard) {
                l[i].shadows = LightShadows.None;
            }
                
            else {
                l[i].shadows = LightShadows.Soft;
            }
        }
        
    }
}
