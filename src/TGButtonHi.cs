/*
 * Greets in the current posture. With n earlier greetings the draw is 0 to n+1, so the chance is 2
 * in n+2 (certain, then 2/3, then 1/2); pressing during an action costs 10 karma.
 */
using UnityEngine;

public class TGButtonHi : MonoBehaviour {
    public TGAnim anim;

    public void OnClick() {
        if (MTG.absent > 0) return;
        if (!anim.inAction) {
            if (MTG.sayHiTimes <= Random.Range(0, 2 + MTG.sayHiTimes)) {
                MTG.sayHiTimes++;
                if (MTG.stats[MTG.KARMA] < 0) MTG.stats[MTG.KARMA] = 0;
                MTG.stats[MTG.KARMA] += 10;
                anim.state = TGAnim.SAYHI;
                anim.changeState = true;
            }
        } else {
            MTG.stats[MTG.KARMA] -= 10;
        }
    }

}
