/*
 * On click, calls LevelBreak on the linked ZGLevels and then hides this button's own object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonBreak:MonoBehaviour{
	public ZGLevels zgLevels;
	public void OnClick(){
		zgLevels.LevelBreak();
		this.gameObject.SetActive(false);
	}
}
