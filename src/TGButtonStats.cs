/*
 * Switches between two stat displays. The old one hides every odd-indexed symbol in newStatSymbols
 * and shows TGStats' point images for karma, health and chi; the new one does the reverse. Either
 * way, TGStats.UpdateStats then redraws with MTG.oldUI already switched.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGButtonStats : MonoBehaviour {
    public TGStats tGStats;
    public Image[] newStatSymbols;

	void Start () {
		
	}

    public void OnClick() {
        Debug.Log("ButtonStats");
        // The flag flips first, and the branch below sets up the mode it now names.
        MTG.oldUI = !MTG.oldUI;
        if (MTG.oldUI) {
            for (int i = 0; i < newStatSymbols.Length; i++) {
                // Only odd indices change; even-indexed symbols stay as they are in both modes.
                if((i % 2) != 0) { 
                    newStatSymbols[i].enabled = false;
                }
            }
            for (int i = 0; i < tGStats.pointKarma.Length; i++) {
                tGStats.pointKarma[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < tGStats.pointHealth.Length; i++) {
                tGStats.pointHealth[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < tGStats.pointChi.Length; i++) {
                tGStats.pointChi[i].gameObject.SetActive(true);
            }
            tGStats.UpdateStats();
        }
        else {
            for (int i = 0; i < newStatSymbols.Length; i++) {
                if ((i % 2) != 0) {
                    newStatSymbols[i].enabled = true;
                }
            }
            for (int i = 0; i < tGStats.pointKarma.Length; i++) {
                tGStats.pointKarma[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < tGStats.pointHealth.Length; i++) {
                tGStats.pointHealth[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < tGStats.pointChi.Length; i++) {
                tGStats.pointChi[i].gameObject.SetActive(false); 
            }
            tGStats.UpdateStats();
        }
    }

}
