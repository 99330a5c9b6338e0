/*
 * Caches the Figure component from monk in Start, so Start must run before the first click. On
 * click it calls ChangeState and relabels the button from M.state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonStone:MonoBehaviour{
	public Text text;
	private Figure fig;
	public GameObject monk;
	
	void Start(){
		fig = monk.GetComponent<Figure>();
	}
	
	public void OnClick(){
		fig.ChangeState();
		// The label names the mode the next click switches to: Rake state offers Move Stones, and
		// Stone state offers Rake.
		if(M.state==M.RAKE){
			text.text = "Move\nStones";
		}else if(M.state==M.STONE){
			text.text = "Rake";
		}
	}
}
