// The sweeping exercise: the monk with its broom follows the pointer over the ground, with the
// clip data of the sweep.
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        [Assets]
        static void SweepAssets()
        {
            // TGClips in SceneTG registers Sweep with these same arguments.
            Animator.RegisterClip("Sweep", 1f, true, null, (0.5f, "EventSweep"));
        }

        [Scene("SceneSweep")]
        static void Sweep()
        {
            // Kept for the break button that is made at the end.
            var levels = Add<SweepLevels>("SweepLevels");
            Box(Obj("Ground"), 30, 0.1f, 30, -0.05f);

            var monk = Obj("Monk", null, 0, 0.07f, 0);
            monk.AddComponent<Animator>();
            var aud = monk.AddComponent<AudioSource>();
            // Animate and RakeInput share the Monk object with its Animator and AudioSource, and
            // Animate is given that AudioSource.
            var animate = monk.AddComponent<Animate>();
            animate.aud = aud;
            animate.sweep = Clips("sweep ", 3);
            animate.figure = Obj("Figure", monk.transform).transform;
            animate.handL = Obj("HandL", animate.figure).transform;
            animate.broom = Obj("Broom", animate.figure).transform;
            animate.broomDust = Add<ParticleSystem>("BroomDust", animate.broom);
            animate.shovel = Obj("Shovel", null, 1, 0, 1).transform;
            animate.container = Obj("Container", null, 1.5f, 0, 1);
            animate.places = Obj("Places").transform;

            var input = monk.AddComponent<RakeInput>();
            input.rakeCollider = Box(monk, 0.5f, 1.8f, 0.5f, 0.9f);
            input.rake = Obj("Rake", monk.transform).transform;
            input.spikeBoltsL = new GameObject[5];
            input.spikeBoltsR = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Five bolts a side, with indices 0 to 4 in their names, all made under the rake.
                input.spikeBoltsL[i] = Obj("SpikeBoltL" + i, input.rake);
                input.spikeBoltsR[i] = Obj("SpikeBoltR" + i, input.rake);
            }
            input.queer = new[] { Obj("Queer0", input.rake).transform, Obj("Queer1", input.rake).transform };
            input.rotHelper = Obj("RotHelper").transform;
            input.rakeSound = Clip("rake");
            input.speed = 100;
            input.message = UIText("Message");
            input.cursorTexture = new[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
            input.dsTrigger = Add<DialogueSystemTrigger>("DialogueTrigger");
            // The trigger is disabled before the build ends. When EngineLoop wakes it, it gets
            // Awake but no OnEnable, and it stays off until a script enables it.
            input.dsTrigger.enabled = false;

            // The break button's component is linked to the SweepLevels made above, and UIButton
            // is given that component's OnClick.
            UIButton<ButtonBreakSweep>("ButtonBreak", b => b.OnClick).sLevels = levels;
        }
    }
}
