/*
 * Each click shows only the garden and bounds objects at index nr and hides all the others. It
 * then advances nr, wrapping to 0 after the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Button02:MonoBehaviour{
	public GameObject[] garden;
	public GameObject[] bounds;
	public int nr;
	
	public void OnClick(){
		for(int q = 0; q<garden.Length; q++){
			if(q == nr){
				garden[q].SetActive(true);
				// bounds is indexed in step with garden, so it needs at least as many entries.
				bounds[q].SetActive(true);
			}else{
				garden[q].SetActive(false);
				bounds[q].SetActive(false);
			}
		}
		
		nr+=1;
		if(nr>(garden.Length-1)){
			nr=0;
		}
	}
}
