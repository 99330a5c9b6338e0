/*
 * An asset holding public actions on P's progress. They jump to the evaluation scene, replay the
 * last exercise by undoing its level and scene advance, and add whole or partial successes to
 * P.successAll. All partial successes share one accumulator.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
[CreateAssetMenu(fileName = "TestScriptableObject")]
public class DialogueTriggers : ScriptableObject
{
	void Start(){
	}
	public void LoadEvaluation(){
		Initiate.Fade("SceneEval", P.fadeColor, P.fadeSpeed);
	}

	/// <summary>
	/// Lowers the level of the exercise named by P.lastScene and moves P.scene back one step. It
	/// sets P.again and fades back to that exercise. Any other lastScene value changes nothing.
	/// </summary>
	public void RepeatScene(){
		switch(P.lastScene){
		case P.SWEEP:
			P.level [P.SWEEP]--;
			P.scene--;
			P.again = true;
			Initiate.Fade("SceneSweep", P.fadeColor, P.fadeSpeed);
			break;
		case P.MEDI:
			P.level [P.MEDI]--;
			P.scene--;
			P.again = true;
			Initiate.Fade("SceneMedi", P.fadeColor, P.fadeSpeed);
			break;
		case P.ZG:
			P.level [P.ZG]--;
			P.scene--;
            P.again = true;
            Initiate.Fade("SceneZG", P.fadeColor, P.fadeSpeed);
			break;
        case P.GONG:
            P.level[P.GONG]--;
            P.scene--;
            P.again = true;
            Initiate.Fade("SceneGong", P.fadeColor, P.fadeSpeed);
            break;
        }
	}

    public void IncrementSuccessAll() {
        P.successAll++;
        Debug.Log("SuccessAll: " + P.successAll);
    }

    /// <summary>
    /// Three calls add up to 1.02, which passes 1.0, so P.successAll goes up by one. The
    /// accumulator resets to 0 and the extra 0.02 is dropped.
    /// </summary>
    public void IncrementBitMore()
    {
        P.successBit += 0.34f;
        if (P.successBit >= 1.0f)
        {
            P.successBit = 0.0f;
            P.successAll++;
        }
        Debug.Log("SuccessAll: " + P.successAll);
    }

    /// <summary>
    /// Adds a fifth to the same accumulator that IncrementBitMore and IncrementBitLittle use, so
    /// mixed calls add together.
    /// </summary>
    public void IncrementBit()
    {
        P.successBit += 0.20f;
        if (P.successBit >= 1.0f)
        {
            P.successBit = 0.0f;
            P.successAll++;
        }
        Debug.Log("SuccessAll: " + P.successAll);
    }

    public void IncrementBitLittle()
    {
        P.successBit += 0.1f;
        if (P.successBit >= 1.0f)
        {
            P.successBit = 0.0f;
            P.successAll++;
        }
        Debug.Log("SuccessAll: " + P.successAll);
    }
}
