/*
 * Holds handlers named after Dialogue System conversation messages. Start, line and end events are
 * logged. When a conversation ends, the handler advances P.scene by one, stores the next exercise
 * in P.lastScene and fades to that exercise's scene. For P.scene 0 to 23 the exercises repeat in
 * the order sweep, meditation, garden, gong. Any other value resets P.scene to 0 and fades to the
 * evaluation scene. P.again is cleared after every end.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class DialogueState : MonoBehaviour {

	public ConversationTrigger cTrigger;
	bool persist;

	/// <summary>
	/// persist records whether any P component exists among the loaded objects.
	/// </summary>
	public void Start(){
		if (FindObjectOfType<P> () == null) {
			persist = false;
		} else {
			persist = true;
		}

	}

	public void OnConversationStart(Transform actor) {
		Debug.Log(string.Format("Starting conversation with {0}", actor.name));
	}

	public void OnConversationLine(Subtitle subtitle) {
		Debug.Log(string.Format("{0}: {1}", subtitle.speakerInfo.transform.name, subtitle.formattedText.text));
	}

	public void OnConversationEnd(Transform actor) {
		Debug.Log(string.Format("Ending conversation with {0}", actor.name));
		// The case is P.scene modulo 4 within 0 to 23: 0 is sweep, 1 meditation, 2 garden and 3
		// gong. For example, 5 becomes 6, sets MEDI and fades to SceneMedi.
		switch (P.scene)
		{
			case 0:
				P.scene++;
				P.lastScene = P.SWEEP;
				Initiate.Fade("SceneSweep", P.fadeColor, P.fadeSpeed);
				break;
			case 1:
				P.scene++;
				P.lastScene = P.MEDI;
				Initiate.Fade("SceneMedi", P.fadeColor, P.fadeSpeed);
				break;
            case 2:
                P.scene++;
                P.lastScene = P.ZG;
                Initiate.Fade("SceneZG", P.fadeColor, P.fadeSpeed);
                break;
            case 3:
                P.scene++;
                P.lastScene = P.GONG;
                Initiate.Fade("SceneGong", P.fadeColor, P.fadeSpeed);
                break;
            case 4:
				P.scene++;
				P.lastScene = P.SWEEP;
				Initiate.Fade("SceneSweep", P.fadeColor, P.fadeSpeed);
				break;
			case 5:
				P.scene++;
				P.lastScene = P.MEDI;
				Initiate.Fade("SceneMedi", P.fadeColor, P.fadeSpeed);
				break;
            case 6:
                P.scene++;
                P.lastScene = P.ZG;
                Initiate.Fade("SceneZG", P.fadeColor, P.fadeSpeed);
                break;
            case 7:
                P.scene++;
                P.lastScene = P.GONG;
                Initiate.Fade("SceneGong", P.fadeColor, P.fadeSpeed);
                break;
            case 8:
				P.scene++;
				P.lastScene = P.SWEEP;
				Initiate.Fade("SceneSweep", P.fadeColor, P.fadeSpeed);
				break;
			case 9:
				P.scene++;
				P.lastScene = P.MEDI;
				Initiate.Fade("SceneMedi", P.fadeColor, P.fadeSpeed);
				break;
            case 10:
                P.scene++;
                P.lastScene = P.ZG;
                Initiate.Fade("SceneZG", P.fadeColor, P.fadeSpeed);
                break;
            case 11:
                P.scene++;
                P.lastScene = P.GONG;
                Initiate.Fade("SceneGong", P.fadeColor, P.fadeSpeed);
                break;
            case 12:
				P.scene++;
				P.lastScene = P.SWEEP;
				Initiate.Fade("SceneSweep", P.fadeColor, P.fadeSpeed);
				break;
			case 13:
				P.scene++;
				P.lastScene = P.MEDI;
				Initiate.Fade("SceneMedi", P.fadeColor, P.fadeSpeed);
				break;
            case 14:
                P.scene++;
                P.lastScene = P.ZG;
                Initiate.Fade("SceneZG", P.fadeColor, P.fadeSpeed);
                break;
            case 15:
                P.scene++;
                P.lastScene = P.GONG;
                Initiate.Fade("SceneGong", P.fadeColor, P.fadeSpeed);
                break;
            case 16:
				P.scene++;
				P.lastScene = P.SWEEP;
				Initiate.Fade("SceneSweep", P.fadeColor, P.fadeSpeed);
				break;
			case 17:
				P.scene++;
				P.lastScene = P.MEDI;
				Initiate.Fade("SceneMedi", P.fadeColor, P.fadeSpeed);
				break;
            case 18:
                P.scene++;
                P.lastScene = P.ZG;
                Initiate.Fade("SceneZG", P.fadeColor, P.fadeSpeed);
                break;
            case 19:
                P.scene++;
                P.lastScene = P.GONG;
                Initiate.Fade("SceneGong", P.fadeColor, P.fadeSpeed);
                break;
            case 20:
				P.scene++;
				P.lastScene = P.SWEEP;
				Initiate.Fade("SceneSweep", P.fadeColor, P.fadeSpeed);
				break;
			case 21:
				P.scene++;
				P.lastScene = P.MEDI;
				Initiate.Fade("SceneMedi", P.fadeColor, P.fadeSpeed);
				break;
            case 22:
                P.scene++;
                P.lastScene = P.ZG;
                Initiate.Fade("SceneZG", P.fadeColor, P.fadeSpeed);
                break;
            case 23:
                P.scene++;
                P.lastScene = P.GONG;
                Initiate.Fade("SceneGong", P.fadeColor, P.fadeSpeed);
                break;

            // Reached at 24 or above, or on a negative value. The counter restarts at 0 before the
            // evaluation scene.
            default:
				P.scene = 0;
				Initiate.Fade("SceneEval", P.fadeColor, P.fadeSpeed);
				break;
			}	
		// Dialog reads P.again when it chooses a conversation, so clearing it here ends the effect
		// of a repeat set by RepeatScene.
		P.again = false;
	}

}
