/*
 * Turns a text field into a code console. Every edit re-reads the whole text. When it exactly
 * equals one of the known codes, the handler rewrites shared stats or settings in MTG and, for
 * most codes, asks TGStats to recompute absence and redraw.
 */
using UnityEngine;
using UnityEngine.UI;


public class TGInputDev : MonoBehaviour
{
    public InputField inputField;
    public string valueOf;
    public TGStats tGStats;

    void Start()
    {
        // Fires on each keystroke, so a code takes effect as soon as its last character is typed.
        // Partial text matches no case.
        inputField.onValueChange.AddListener(delegate { ValueChangeCheck(); });
    }

    public void ValueChangeCheck()
    {
        valueOf = inputField.text;
        switch (valueOf)
        {
            case "Aid":
                // Indices 0 to 2 are handled as one group, here and in the absence recovery in
                // TGSaving.CalculateTime.
                for (int i = 0; i < 3; i++)
                {
                    MTG.stats[i] = 100;
                }
                MTG.stats[MTG.HUNGERABS] = 0;
                tGStats.CalculateAbsent();
                tGStats.UpdateStats();
                break;

            case "pmReset":
                // Zeros every stat slot, including leaves and awareness.
                for (int i = 0; i < MTG.stats.Length; i++)
                {
                    MTG.stats[i] = 0;
                }
                tGStats.CalculateAbsent();
                tGStats.UpdateStats();
                break;

            case "pmFlex":
                for (int i = 0; i < 3; i++)
                {
                    MTG.stats[i] = 0;
                }
                tGStats.CalculateAbsent();
                tGStats.UpdateStats();
                break;

            case "pmLeaves":
                // The loop clears the leaves three times; the effect is a single reset of that stat.
                for (int i = 0; i < 3; i++)
                {
                    MTG.stats[MTG.LEAVES] = 0;
                }
                break;

            case "pmAware":
                MTG.stats[MTG.AWARE] = 0;
                tGStats.CalculateAbsent();
                tGStats.UpdateStats();
                break;

            case "pmFull":
                for (int i = 0; i < 3; i++)
                {
                    MTG.stats[i] = 600;
                }
                tGStats.UpdateStats();
                tGStats.CalculateAbsent();
                break;

            case "pmTime01":
                // CalculateTime multiplies elapsed minutes by this scale, so 60 makes one real
                // minute count as an hour.
                MTG.timeScale = 1;
                break;

            case "pmTime10":
                MTG.timeScale = 10;
                break;

            case "pmTime60":
                MTG.timeScale = 60;
                break;

            case "pmSound":
                MTG.sound = !MTG.sound;
                break;

            default:
                break;
        }

    }
}
