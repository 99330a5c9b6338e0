/*
 * Meditation button: while present and idle, it adds 60 chi, adds 60 health only when health is 60
 * or lower, and adds 10 karma only from 200 up to below 500. It then asks TGAnim to sit and
 * meditate.
 */
using UnityEngine;

public class TGButtonMedi : MonoBehaviour {
    public GameObject monk;
    private TGAnim anim;

    void Start() {
        anim = monk.GetComponent<TGAnim>();
    }

    public void OnClick() {
        if (MTG.absent > 0) return;
        if (!anim.inAction) {
            if (MTG.stats[MTG.CHI] < 0) MTG.stats[MTG.CHI] = 0;
            MTG.stats[MTG.CHI] += 60;
            if (MTG.stats[MTG.HEALTH] <= 60) {
                if (MTG.stats[MTG.HEALTH] < 0) MTG.stats[MTG.HEALTH] = 0;
                MTG.stats[MTG.HEALTH] += 60;
            }
            if (MTG.stats[MTG.KARMA] >= 200 && MTG.stats[MTG.KARMA] < 500) {
                MTG.stats[MTG.KARMA] += 10;
            }
            anim.changeState = true;
            anim.state = TGAnim.MEDI;
            anim.standTransition = false;
        }
    }
}
