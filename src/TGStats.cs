/*
 * Builds and refreshes a stats display from the shared MTG.stats array. Awake spawns ten hidden
 * markers each for karma, health and chi, and fills in the absence messages. UpdateStats clamps
 * the stats, scales the figure by hunger, and sets bar heights, the karma sprite, the critical
 * icons, the markers and the debug texts. CalculateAbsent sends the figure away when a stat falls
 * far enough, and ExecuteAbsent shows either the figure or the message panel according to
 * MTG.absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class TGStats:MonoBehaviour{
	
	public Image[] imageStat;
	public Image karmaImage;
	public Image healthImage;
	public Image chiImage;
	public Sprite[] imageKarmaState;
	public Image[] critIcon;
	
	public Text karmaText;
	public Text healthText;
	public Text chiText;
	public Text awareText;
	public Text hungerText;
	public Text eatenText;
	
	public Text hungerAbsText;
	public Text leavesText;
	public Text kuddleText;
	
	public Transform figure;
	
	public Transform[] pointKarma;
	public Transform placeKarma;
	public Transform prefKarma;
	
	public Transform[] pointHealth;
	public Transform placeHealth;
	public Transform prefHealth;
	
	public Transform[] pointChi;
	public Transform placeChi;
	public Transform prefChi;
	
	public SpriteRenderer[] emotics;
	
	public RectTransform absentPanel;
	public Text absentTextField;
	private string[,] absentText;
	
	void Awake(){
		pointKarma = new Transform[10];
		pointHealth = new Transform[10];
		pointChi = new Transform[10];
		for(int q=0; q<10; q++){
			// Marker q sits q*0.024 units above its place, so marker 9 is 0.216 units up.
			pointKarma[q] = Instantiate(prefKarma,placeKarma.position+Vector3.up*0.024f*q,Quaternion.identity);
			pointKarma[q].gameObject.SetActive(false);
		}
		for(int q=0; q<10; q++){
			pointHealth[q] = Instantiate(prefHealth,placeHealth.position+Vector3.up*0.024f*q,Quaternion.identity);
			pointHealth[q].gameObject.SetActive(false);
		}
		for(int q=0; q<10; q++){
			pointChi[q] = Instantiate(prefChi,placeChi.position+Vector3.up*0.024f*q,Quaternion.identity);
			pointChi[q].gameObject.SetActive(false);
		}
		// Row 0 holds the hunger message and rows KARMA+1, HEALTH+1 and CHI+1 hold the stat
		// messages, so those indices must be 0 to 2 to fit four rows. Only column 0 is filled, and
		// ExecuteAbsent reads row MTG.absent-1.
		absentText = new string[4,10];
		absentText[0,0] = "Dear Master,\n\nI'm starving. Will go search for food. I'll be back.";
		absentText[MTG.KARMA+1,0] = "Dear Master,\n\nI'm somehow dissatisfied. I'll wander the land to strenghten my resolve. I'll be back";
		absentText[MTG.HEALTH+1,0] = "Dear Master,\n\n my health is deteriorating. I'll search for a healer. I'll be back.";
		absentText[MTG.CHI+1,0] = "Dear Master,\n\nthe maditation training as of late is lacking. I'll search for another master. Maybe I'll be back.";
	}
	void Start(){
		
	}
	
	void Update(){
		// Visibility is set only when t is released, and follows MTG.testing as it is at that
		// moment.
		if(Input.GetKeyUp("t")){
			if(MTG.testing){
				karmaText.enabled = true;
				healthText.enabled = true;
				chiText.enabled = true;
				awareText.enabled = true;
				hungerText.enabled = true;
				eatenText.enabled = true;
				hungerAbsText.enabled = true;
				leavesText.enabled = true;
				kuddleText.enabled = true;
			}else if(!MTG.testing){
				karmaText.enabled = false;
				healthText.enabled = false;
				chiText.enabled = false;
				awareText.enabled = false;
				hungerText.enabled = false;
				eatenText.enabled = false;
				hungerAbsText.enabled = false;
				leavesText.enabled = false;
				kuddleText.enabled = false;
			}
		}
	}
	public void UpdateStats(){
		// HUNGERABS is clamped to between -1.2 and 1.5 before it scales the figure.
		if(MTG.stats[MTG.HUNGERABS] < -1.2f){
			MTG.stats[MTG.HUNGERABS] = -1.2f;
		}
		if(MTG.stats[MTG.HUNGERABS] > 1.5f){
			MTG.stats[MTG.HUNGERABS] = 1.5f;
		}
		// Negative hunger shrinks the figure at half rate: -1.2 gives an x scale of 0.4, while 1.5
		// gives 2.5.
		float negMod = 1f;
		if(MTG.stats[MTG.HUNGERABS] < 0){
			negMod = 0.5f;
		}
		figure.localScale = new Vector3(1+MTG.stats[MTG.HUNGERABS]*negMod,1f,1f);
		if(MTG.stats[MTG.LEAVES] < 0){
			MTG.stats[MTG.LEAVES] = 0;
		}
		// Stats 0 to 3 are capped at 600, which the texts show as 10 after their 1/60 factor.
		float maxStat = 10f*60f;
		for(int q=0; q<4; q++){
			if(MTG.stats[q] > maxStat){
				MTG.stats[q] = maxStat;
			}
		}
		DrawStat(MTG.KARMA);
		if(MTG.stats[MTG.KARMA] <= 120f){
			karmaImage.sprite = imageKarmaState[0];
		}else if(MTG.stats[MTG.KARMA] <= 420f){
			karmaImage.sprite = imageKarmaState[1];
		}else if(MTG.stats[MTG.KARMA] > 420f){
			karmaImage.sprite = imageKarmaState[2];
		}
		DrawStat(MTG.HEALTH);
		DrawStat(MTG.CHI);
		// critIcon 0 marks hunger at or below zero, and critIcons 1 to 3 mark stats 0 to 2 below
		// -2160, which is 3600 times 0.6.
		if(MTG.stats[MTG.HUNGER] <= 0){
			critIcon[0].enabled = true;
		}else{
			critIcon[0].enabled = false;
		}
		for(int q=0; q<3; q++){
			if(MTG.stats[q] < -3600f*0.6f){
				critIcon[q+1].enabled = true;
			}else{
				critIcon[q+1].enabled = false;
			}
		}
		// Marker q is shown when its stat exceeds q*60, so a stat of 130 shows markers 0, 1 and 2.
		if(MTG.oldUI){
			for(int q=0; q<10; q++){
				pointKarma[q].gameObject.SetActive(false);
				if(MTG.stats[MTG.KARMA] > q*60){
					pointKarma[q].gameObject.SetActive(true);
				}
				pointHealth[q].gameObject.SetActive(false);
				if(MTG.stats[MTG.HEALTH] > q*60){
					pointHealth[q].gameObject.SetActive(true);
				}
				pointChi[q].gameObject.SetActive(false);
				if(MTG.stats[MTG.CHI] > q*60){
					pointChi[q].gameObject.SetActive(true);
				}
			}
		}
		
		// Values are multiplied by about 1/60, so the 600 cap displays as roughly 10.
		karmaText.text = "Karma: "+MTG.stats[MTG.KARMA]*0.01666667;
		healthText.text = "Health: "+MTG.stats[MTG.HEALTH]*0.01666667;
		chiText.text = "Chi: "+MTG.stats[MTG.CHI]*0.01666667;
		hungerText.text = "Hunger: "+MTG.stats[MTG.HUNGER]*0.01666667;
		eatenText.text = "Eaten: "+MTG.stats[MTG.OVEREATEN]*0.01666667;
		hungerAbsText.text = "HungerAbs: "+MTG.stats[MTG.HUNGERABS];
		awareText.text = "Awareness: "+MTG.stats[MTG.AWARE];
		leavesText.text = "Leaves: "+MTG.stats[MTG.LEAVES];
		kuddleText.text = "Kuddle: "+MTG.stats[MTG.KUDDLE]*0.01666667+" Time: "+MTG.timeScale;
	}
	/// <summary>
	/// Sets the bar's y scale to 0.1 per 60 of the stat and shows negative values as empty. For
	/// example, 300 gives 0.5 and the 600 cap gives 1.
	/// </summary>
	public void DrawStat(int stat){
		float checkValue = 0f;
		if(MTG.stats[stat] > 0){
			checkValue = MTG.stats[stat];
		}
		imageStat[stat].rectTransform.localScale = new Vector2(imageStat[stat].rectTransform.localScale.x,0.1f*checkValue*(1f/60f));
	}
	/// <summary>
	/// Acts only when not already absent, checking hunger, then health, chi and karma, and handling
	/// just the first match. Hunger sets absent to 1, which is message row 0. A stat s sets absent
	/// to s+2, which is row s+1, and resets that stat to -480 so it is no longer below the -4320
	/// limit.
	/// </summary>
	public void CalculateAbsent(){
		if(MTG.absent == 0){
			if(MTG.stats[MTG.HUNGERABS] < -1.1f){
				MTG.absent = 1;
				ExecuteAbsent();
			}
			else if(MTG.stats[MTG.HEALTH] < -3600f*1.2f){
				MTG.stats[MTG.HEALTH] = -480f;
				MTG.absent = MTG.HEALTH+2;
				ExecuteAbsent();
			}
			else if(MTG.stats[MTG.CHI] < -3600f*1.2f){
				MTG.stats[MTG.CHI] = -480f;
				MTG.absent = MTG.CHI+2;
				ExecuteAbsent();
			}
			else if(MTG.stats[MTG.KARMA] < -3600f*1.2f){
				MTG.stats[MTG.KARMA] = -480f;
				MTG.absent = MTG.KARMA+2;
				ExecuteAbsent();
			}
		}
	}
	/// <summary>
	/// An absent value above 0 hides the figure and shows message row absent-1, and 0 restores the
	/// figure. Negative values change nothing.
	/// </summary>
	public void ExecuteAbsent(){
		if(MTG.absent>0){
			figure.gameObject.SetActive(false);
			absentPanel.gameObject.SetActive(true);
			absentTextField.text = absentText[MTG.absent-1,0];
		}else if(MTG.absent == 0){
			figure.gameObject.SetActive(true);
			absentPanel.gameObject.SetActive(false);
		}
	}
}
