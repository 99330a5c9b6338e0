/*
 * Sweep button, ignored while absent or during an action: it sweeps with at least two leaves,
 * otherwise refuses, and always asks TGAnim to stand first.
 */
using UnityEngine;

public class TGButtonClean : MonoBehaviour {
    public GameObject monk;
    public TGAnim anim;
    public void OnClick() {
        if (MTG.absent > 0) return;
        if (!anim.inAction) {
            if (MTG.stats[MTG.LEAVES] >= 2) {
                anim.state = TGAnim.SWEEP;
            }
            else {
                anim.state = TGAnim.NO;
            }
            anim.changeState = true;
            anim.standTransition = true;
        }
    }
}
