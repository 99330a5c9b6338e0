/*
 * Builds the evaluation screen from P.successAll. Start lists each rank name reached from 0 up to
 * that count once in one Text, and shows the current rank in the other. LevelNaming turns a count
 * into a name using fixed thresholds.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CYTARIAEvaluation : MonoBehaviour
{


	public Text rank;
	public Text rankBig;
	public int rankTemp;

	string lastRank = string.Empty;
	// Use this for initialization

	void Start(){
		rank.text = string.Empty;
		// The count is read once at start; later changes to P.successAll are not shown here.
		rankTemp = P.successAll;
		// Inclusive bound, so rank 0 Candidate is always listed; lastRank skips repeated names.
		for(int i = 0; i <= rankTemp; i++){

			if (!LevelNaming(i).Equals(lastRank)) {
				rank.text += LevelNaming (i)+"\n";
				lastRank = LevelNaming (i);
			}
		}
		// For a count of 4 the loop gives 0 Candidate, 1 Apprentice, 2 skipped, 3 Novice and 4
		// skipped, so the big text reads Novice.
		rankBig.text = LevelNaming (rankTemp);
		Cursor.visible = true;

	}

	// Update is called once per frame
	void Update ()
	{

	}


	/// <summary>
	/// Each branch is an exclusive upper bound tested in ascending order. A count of 3 gives
	/// Novice, 149 gives Devi, and 150 or more gives Nobody. Negative counts fail the first test
	/// and land on Apprentice.
	/// </summary>
	public string LevelNaming(int level){
		if (level == 0) {
			return "Candidate";
		} 
		else if(level <3){
			return "Apprentice";
		}
		else if(level <5){
			return "Novice";
		}
		else if(level <7){
			return "Seeker";
		}
		else if(level <10){
			return "Finder";
		}
		else if(level <12){
			return "Disciple";
		}
		else if(level <15){
			return "Kitchen Ancillary";
		}
		else if(level <17){
			return "Chef";
		}
		else if(level <19){
			return "Maitre d'";
		}
		else if(level <22){
			return "Magician";
		}
		else if(level <25){
			return "Warrior of Light";
		}
		else if(level <28){
			return "Jedi";
		}
		else if(level <31){
			return "Temple Head";
		}
		else if(level <35){
			return "Lama";
		}
		else if(level <38){
			return "Guru";
		}
		else if(level <41){
			return "National Champion";
		}
		else if(level <45){
			return "Jedi Master";
		}
		else if(level <50){
			return "Ascended Master";
		}
		else if(level <55){
			return "Supreme Master";
		}
		else if(level <65){
			return "Arhat";
		}
		else if(level <80){
			return "Bodhisattva";
		}
		else if(level <100){
			return "Buddha";
		}
		else if(level <150){
			return "Devi";
		}
		else {
			return "Nobody";
		}

	}
}
