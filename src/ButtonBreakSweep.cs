/*
 * On click, calls LevelBreak on sLevels and then hides its own button.
 */
using UnityEngine;

public class ButtonBreakSweep : MonoBehaviour
{
    // PUBLIC
    public SweepLevels sLevels;

    public void OnClick()
    {
        sLevels.LevelBreak();
        gameObject.SetActive(false);
    }
}
