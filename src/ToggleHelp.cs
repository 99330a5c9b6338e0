/*
 * Shows or hides the help text, titles and a set of panels and buttons, once in Awake according to
 * onToggle, and then as a flip from a UI toggle. Which help pair is used depends on M.rakeMove:
 * help and help2 for 0, helpS and helpS2 for 1, neither for other values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleHelp : MonoBehaviour {
    public Text help;
    public Text help2;
    public Text helpS;
    public Text helpS2;
    public Text title;
    public Text titleSdw;
    
    public GameObject Fps;
    public GameObject Fx;
	public GameObject Gfx;
    public GameObject Col;
    public GameObject Panel;
	public GameObject button01;
    public GameObject buttonControl;
    public GameObject buttonScene;
    // tells you if it is turned ON at startup
    public bool onToggle = false;

    // Use this for initialization
    void Awake()
    {
        // The on branch leaves Fx and Col as they are, while the off branch below hides both.
        if (onToggle)
        {
            if (M.rakeMove == 0) {
                help.enabled = true;
                help2.enabled = true;
            } else if (M.rakeMove == 1) {
                helpS.enabled = true;
                helpS2.enabled = true;
            }
            title.enabled = true;
            titleSdw.enabled = true;
            Fps.SetActive(true);
            Gfx.SetActive(true);
            Panel.SetActive(true);
            button01.SetActive(true);
            buttonControl.SetActive(true);
            buttonScene.SetActive(true);
        }
        else
        {
            if (M.rakeMove == 0) {
                help.enabled = false;
                help2.enabled = false;
            } else if (M.rakeMove == 1) {
                helpS.enabled = false;
                helpS2.enabled = false;
            }

            title.enabled = false;
            titleSdw.enabled = false;
            Fps.SetActive(false);
            Gfx.SetActive(false);
            Fx.SetActive(false);
            Col.SetActive(false);
            Panel.SetActive(false);
            button01.SetActive(false);
            buttonControl.SetActive(false);
            buttonScene.SetActive(false);
        }
    }

    public void OnValueChanged()
    {
        Debug.Log("You have clicked the help toggle!");
        // Each help pair is flipped only while its own M.rakeMove value is active, so the other
        // pair keeps its state.
        if (help.enabled) {
            if (M.rakeMove == 0) {
                help.enabled = false;
                help2.enabled = false;
            }
        } else {
            if (M.rakeMove == 0) {
                help.enabled = true;
                help2.enabled = true;
            }
        }
        if (helpS.enabled) {
            if (M.rakeMove == 1) {
                helpS.enabled = false;
                helpS2.enabled = false;
            }
        } else {
            if (M.rakeMove == 1) {
                helpS.enabled = true;
                helpS2.enabled = true;
            }
        }
        if (title.enabled)
        {
            title.enabled = false;
            titleSdw.enabled = false;
           }
        else
        {
            title.enabled = true;
            titleSdw.enabled = true;
        }
        // Fps, Gfx and Panel are tested with activeInHierarchy, so one under an inactive parent
        // counts as hidden and is switched on. The three buttons below use activeSelf, which
        // ignores parents.
        if (Fps.activeInHierarchy)
        {
            Fps.SetActive(false);
        }
        else
        {
            Fps.SetActive(true);
        }
        if (Gfx.activeInHierarchy)
        {
            Gfx.SetActive(false);
        }
        else
        {
            Gfx.SetActive(true);
        }
        if (Panel.activeInHierarchy)
        {
            Panel.SetActive(false);
        }
        else
        {
            Panel.SetActive(true);
        }
        if (button01.activeSelf)
        {
            button01.SetActive(false);
        }
        else
        {
            button01.SetActive(true);
        }
        if (buttonControl.activeSelf)
        {
            buttonControl.SetActive(false);
        }
        else
        {
            buttonControl.SetActive(true);
        }
        if (buttonScene.activeSelf)
        {
            buttonScene.SetActive(false);
        }
        else
        {
            buttonScene.SetActive(true);
        }
    }
}
