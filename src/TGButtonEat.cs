/*
 * Feeding button with three outcomes, each asking the monk to sit. A hungry monk eats, resetting
 * hunger to 300 and adding karma and health. A fed monk is forced to eat, refusing on screen while
 * OVEREATEN rises by 120. Once OVEREATEN is above 120, the monk just refuses.
 */
using UnityEngine;

public class TGButtonEat : MonoBehaviour {
    public GameObject monk;
    private TGAnim anim;

    void Start() {
        anim = monk.GetComponent<TGAnim>();
    }

    public void OnClick() {
        if (MTG.absent > 0) return;
        if (!anim.inAction) {
            if (MTG.stats[MTG.HUNGER] <= 0) {
                MTG.stats[MTG.HUNGER] = 300;
                if (MTG.stats[MTG.KARMA] < 0) MTG.stats[MTG.KARMA] = 0;
                MTG.stats[MTG.KARMA] += 60;
                if (MTG.stats[MTG.HEALTH] < 0) MTG.stats[MTG.HEALTH] = 0;
                MTG.stats[MTG.HEALTH] += 60;
                UpdateLastMeal();
                anim.state = TGAnim.EAT;
            } else if (MTG.stats[MTG.OVEREATEN] <= 120) {
                if (MTG.stats[MTG.KARMA] < 0) MTG.stats[MTG.KARMA] = 0;
                if (MTG.stats[MTG.OVEREATEN] <= 0) {
                    MTG.stats[MTG.KARMA] += 60;
                    MTG.stats[MTG.CHI] -= 60;
                    anim.state = TGAnim.SITNOEAT;
                } else {
                    MTG.stats[MTG.KARMA] += 60;
                    MTG.stats[MTG.HEALTH] -= 60;
                    MTG.stats[MTG.HUNGERABS] += 0.1f;
                    anim.state = TGAnim.SITNOEAT;
                }
                MTG.stats[MTG.OVEREATEN] += 120;
                UpdateLastMeal();
            } else {
                anim.state = TGAnim.NO;
            }
            anim.changeState = true;
            anim.standTransition = false;
        }
    }

    public void UpdateLastMeal() {
        MTG.lMeal = System.DateTime.Now;
    }
}
