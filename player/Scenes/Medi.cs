// The sitting meditation exercise: the monk walks to the seat, greets and sits; then the breath,
// attention and tantien points run the session.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("SceneMedi")]
        static void Medi()
        {
            var medm = Obj("MedM");
            medm.AddComponent<AudioSource>();
            medm.AddComponent<MedM>();

            var control = Add<MediControl>("MediControl");
            var levels = Add<MediLevels>("MediLevels");

            var seat = Obj("Seat").transform;
            // The seat is turned 180° about y. The monk below starts at x 1.5 facing 270°.
            seat.rotation = Quaternion.Euler(0, 180, 0);
            var monk = Obj("Monk", null, 1.5f, 0, 0.3f);
            monk.transform.rotation = Quaternion.Euler(0, 270, 0);
            var anim = monk.AddComponent<Animator>();
            monk.AddComponent<AudioSource>();
            var mov = monk.AddComponent<MediMovement>();
            var figure = Obj("Figure", monk.transform).transform;
            // The sitting clip uses the default length of 1 second.
            mov.figure = figure; mov.anim = anim; mov.seat = seat; mov.sitting = Clip("sitting");
            mov.skirt = new[] { Obj("Skirt", figure), Obj("SkirtSit", figure) };
            // Of the two skirts under the figure, the standing one is shown and the sitting one
            // hidden.
            mov.skirt[1].SetActive(false);

            var count = UIText("Count");
            var breath = Obj("PointBreath");
            breath.AddComponent<AudioSource>();
            var b = breath.AddComponent<Breath>();
            // Breath in and out are 2 seconds each. The count Text is shared with the Controller
            // below.
            b.count = count; b.mod = 0.1f; b.breathIn = Clip("breath in", 2f); b.breathOut = Clip("breath out", 2f);

            var particles = Obj("AttentionParticles");
            var attention = Obj("PointAttention", null, 0, 0.2f, 0);
            attention.AddComponent<ParticleSystem>();
            attention.AddComponent<AudioSource>();
            var a = attention.AddComponent<Attention>();
            // Clips appends the index to the name, giving "chakra 0", "chakra 1" and "chakra 2".
            a.breath = breath.transform; a.attentionParticles = particles.transform; a.chakra = Clips("chakra ", 3);
            a.particsObj = Add<ParticleSystem>("Concentration", attention.transform).transform;

            var controller = Add<Controller>("Controller");
            // The Controller's AudioSource is on its own object.
            controller.count = count; controller.aud = controller.gameObject.AddComponent<AudioSource>();
            controller.shockwave = Add<ParticleSystem>("Shockwave"); controller.andAgain = Clip("and again");

            var tantien = Add<Tantien>("Tantien").gameObject;
            Add<ParticleSystem>("TantienParticles", tantien.transform);

            control.mediMov = mov; control.PointBreath = breath; control.PointAttention = attention;
            control.attentionParticles = particles; control.Tantien = tantien;
            // The three points are wired into MediControl first, then set inactive.
            breath.SetActive(false); attention.SetActive(false); tantien.SetActive(false);

            levels.mediControl = control; levels.mediMov = mov;
            levels.levelText = UIText("LevelText");
            // Three places spread by 3, at x -3, 0 and 3.
            levels.places = Places("Place", 3, 3f);
            levels.comun = Obj("Comun").transform;
            levels.pad = UIImage("Pad").gameObject;
            levels.mouse = UIImage("Mouse");
            levels.mouseButtons = UITexts("MouseButton", 3);
            levels.mouseLines = UIImages("MouseLine", 3);
        }
    }
}
