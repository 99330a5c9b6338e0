// The monk-keeping game: the monk, his pet, the stats, saving, sounds, sun and moon, the buttons,
// the intro comment and the cheat input. The scene has its own camera, tagged MainCamera.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Sweep is registered here with the same arguments as in SweepAssets. SitDown and StandUp
        /// are the only clips that pass false as the third argument.
        /// </summary>
        [Assets]
        static void TGClips()
        {
            Animator.RegisterClip("SitEat", 2.5f, true, null, (1f, "TakeBite"));
            Animator.RegisterClip("Sweep", 1f, true, null, (0.5f, "EventSweep"));
            Animator.RegisterClip("SitGong", 2f, true, null, (1f, "GongHit"));
            Animator.RegisterClip("SitDown", 1f, false, null, (0.9f, "SitEnded"));
            Animator.RegisterClip("StandUp", 1f, false, null, (0.9f, "StandEnded"));
        }

        [Scene("SceneTG")]
        static void TG()
        {
            MainCamera(null, 0, 1, -5);
            Box(Obj("Ground", null, 0, -0.5f, 0), 20, 1, 20);

            // The pet, standing on the ground.
            var pet = Obj("DharmaKit", null, 0, 0, -0.36f);
            pet.tag = "Animal";
            var kit = pet.AddComponent<TGDharmaKit>();
            kit.anim = pet.AddComponent<Animator>();
            kit.aud = pet.AddComponent<AudioSource>();
            kit.aud.clip = Clip("dharma kit");
            pet.AddComponent<Rigidbody>();
            Box(pet, 0.3f, 0.3f, 0.5f, 0.15f);
            // The pet's home is its own starting spot, (0, 0, -0.36).
            kit.home = Obj("DharmaKitHome", null, 0, 0, -0.36f).transform;

            // The monk: the figure that sways and thins, the animated model in it, eyes, skirts, props.
            var monk = Obj("Monk", null, 0, 0, 1);
            var anim = monk.AddComponent<TGAnim>();
            anim.aud = monk.AddComponent<AudioSource>();
            anim.sweep = Clips("sweep ", 5);
            anim.gongSound = Clip("gong");
            anim.hi = Clips("hi ", 3);
            anim.kuddleYes = Clips("kuddle yes ", 3);
            anim.kuddleNo = Clips("kuddle no ", 1);
            anim.eatSound = Clips("eat ", 3);
            anim.noSound = Clips("no ", 1);
            // MonkHome is at the monk's own starting point, (0, 0, 1).
            anim.home = Obj("MonkHome", null, 0, 0, 1).transform;
            var figure = Obj("Figure", monk.transform);
            // The Player tag and the collider go on the Figure child, not on the Monk root that
            // carries TGAnim.
            figure.tag = "Player";
            Box(figure, 0.8f, 1.8f, 0.6f, 0.9f);
            anim.figure = figure.transform;
            var model = Obj("MonkModel", figure.transform);
            anim.monkFigure = model.transform;
            // The Animator and TGAnimEvents share the model object, and TGAnimEvents gets a link
            // back to TGAnim.
            anim.anim = model.AddComponent<Animator>();
            anim.animEvents = model.AddComponent<TGAnimEvents>();
            anim.animEvents.tGAnim = anim;
            var eyes = Obj("Eyes", model.transform);
            anim.eyesOpen = Mat("EyesOpen");
            anim.eyesClosed = Mat("EyesClosed");
            // The eyes start with the open material; eyesClosed is only stored here.
            eyes.AddComponent<MeshRenderer>().material = anim.eyesOpen;
            anim.eyes = eyes.transform;
            // Index 0 is the standing skirt and 1 the sitting one. Only the sitting one is hidden
            // below, so the monk starts in the standing skirt.
            anim.skirt = new[] { Obj("SkirtStand", model.transform), Obj("SkirtSit", model.transform) };
            anim.stick = Obj("Stick", model.transform);
            anim.stickGong = Obj("StickGong", model.transform);
            anim.gong = Obj("Gong", model.transform);
            anim.box = Obj("Box", model.transform);
            anim.eatStickU = Obj("EatStickU", model.transform);
            anim.eatStickD = Obj("EatStickD", model.transform);
            anim.tantien = Obj("Tantien", model.transform);
            anim.tantien.AddComponent<TGTantien>();
            Obj("TantienParticles", anim.tantien.transform).AddComponent<ParticleSystem>();
            // This hides the sitting skirt and every prop, so the tantien's particle child is
            // inactive in the hierarchy too. In EngineLoop these are still inactive when the build
            // ends, so their scripts are skipped then: TGTantien gets its Awake only when the
            // tantien is first activated.
            foreach (var g in new[] { anim.skirt[1], anim.stick, anim.stickGong, anim.gong, anim.box, anim.eatStickU, anim.eatStickD, anim.tantien })
                g.SetActive(false);
            anim.tGDharmaKit = kit;

            // Sounds, saving and stats, in that order: the T key is read by TGSaving before TGStats.
            var sounds = Add<TGSounds>("Sounds");
            sounds.aud = sounds.gameObject.AddComponent<AudioSource>();
            sounds.morning = Clips("morning ", 3, 20);
            sounds.day = Clips("day ", 3, 20);
            sounds.night = Clips("night ", 3, 20);
            sounds.blow = Clip("blow", 2);

            // EngineLoop sends Update in the order objects were registered, which is why Saving is
            // created before Stats.
            var saving = Add<TGSaving>("Saving");
            var stats = Add<TGStats>("Stats");
            // One TGStats is shared by TGAnim, TGSaving, the stats button and the cheat input.
            anim.tGStats = stats;
            saving.tGStats = stats;
            saving.tGSounds = sounds;
            saving.minSinceLast = UIText("MinSinceLast");
            saving.minPlayed = UIText("MinPlayed");
            saving.minSinceLast.enabled = saving.minPlayed.enabled = false;
            saving.level = UIText("Level");
            saving.cloth = Mat("Cloth");
            // This is the same sun transform that TGSunMoon gets below, so both scripts work on
            // one object.
            saving.sun = Obj("Sun", null, -40, 0, 60).transform;
            // SpawnLeaf keeps one child under Leaves, at (0, 0, 0.5), for each whole leaf counted
            // in MTG.stats[MTG.LEAVES], each time UpdateLeaves is called.
            saving.spawnLeaf = Add<SpawnLeaf>("Leaves", null, 0, 0, 0.5f);
            saving.shockwave = Add<ParticleSystem>("Shockwave", monk.transform);

            // The order matches the MTG indices: KARMA 0, HEALTH 1, CHI 2.
            stats.imageStat = new[] { UIImage("StatKarma"), UIImage("StatHealth"), UIImage("StatChi") };
            stats.karmaImage = UIImage("KarmaImage");
            stats.imageKarmaState = new[] { new Sprite { name = "KarmaLow" }, new Sprite { name = "KarmaMid" }, new Sprite { name = "KarmaHigh" } };
            // This order starts with hunger, unlike the MTG indices, where HUNGER is 3.
            stats.critIcon = new[] { UIImage("CritHunger"), UIImage("CritKarma"), UIImage("CritHealth"), UIImage("CritChi") };
            // The nine texts are created hidden and handed out by position in the two lines below,
            // so this list and those assignments must keep the same order.
            var texts = new[] { "KarmaText", "HealthText", "ChiText", "AwareText", "HungerText", "EatenText", "HungerAbsText", "LeavesText", "KuddleText" };
            var t = new Text[texts.Length];
            for (int i = 0; i < t.Length; i++) { t[i] = UIText(texts[i]); t[i].enabled = false; }
            stats.karmaText = t[0]; stats.healthText = t[1]; stats.chiText = t[2]; stats.awareText = t[3]; stats.hungerText = t[4];
            stats.eatenText = t[5]; stats.hungerAbsText = t[6]; stats.leavesText = t[7]; stats.kuddleText = t[8];
            stats.figure = figure.transform;
            // Prefab takes each point object and its children out of the scene list and drops
            // their pending Awake calls. The three stay as unwoken templates that EngineLoop.Clone
            // copies.
            stats.prefKarma = EngineLoop.Prefab(Obj("PointKarma")).transform;
            stats.prefHealth = EngineLoop.Prefab(Obj("PointHealth")).transform;
            stats.prefChi = EngineLoop.Prefab(Obj("PointChi")).transform;
            // The three places sit 0.2 apart along x, at height 2.
            stats.placeKarma = Obj("PlaceKarma", null, -1.5f, 2, 0).transform;
            stats.placeHealth = Obj("PlaceHealth", null, -1.3f, 2, 0).transform;
            stats.placeChi = Obj("PlaceChi", null, -1.1f, 2, 0).transform;
            stats.emotics = new[] { Add<SpriteRenderer>("EmoticHappy", figure.transform), Add<SpriteRenderer>("EmoticSad", figure.transform) };
            // The panel is made with a RectTransform so the cast holds. The absent text is moved
            // under it keeping its local values, and hiding the panel hides the text with it.
            var panel = new GameObject("AbsentPanel", typeof(RectTransform));
            stats.absentPanel = (RectTransform)panel.transform;
            stats.absentTextField = UIText("AbsentText");
            stats.absentTextField.transform.SetParent(panel.transform, false);
            panel.SetActive(false);

            var sunMoon = Add<TGSunMoon>("SunMoon");
            sunMoon.sun = saving.sun;
            sunMoon.moon = Obj("Moon", null, 0, 0, 60).transform;
            sunMoon.dirLight = Obj("Directional Light", null, 0, 10, 0).transform;

            // The buttons, shown by the comment once its line has faded out; the stats button stays.
            var eat = UIButton<TGButtonEat>("ButtonEat", b => b.OnClick);
            eat.monk = monk;
            var medi = UIButton<TGButtonMedi>("ButtonMedi", b => b.OnClick);
            medi.monk = monk;
            var clean = UIButton<TGButtonClean>("ButtonClean", b => b.OnClick);
            clean.monk = monk;
            clean.anim = anim;
            var hi = UIButton<TGButtonHi>("ButtonHi", b => b.OnClick);
            hi.anim = anim;
            var statsButton = UIButton<TGButtonStats>("ButtonStats", b => b.OnClick);
            statsButton.tGStats = stats;
            statsButton.newStatSymbols = UIImages("StatSymbol", 6);

            var comment = Add<TGComment>("Comment");
            comment.textComment = UIText("CommentText");
            // The stats button is left out of this list, so it is the one button not hidden on the
            // next line.
            comment.button = new[] { eat.GetComponent<Button>(), medi.GetComponent<Button>(), clean.GetComponent<Button>(), hi.GetComponent<Button>() };
            foreach (var b in comment.button) b.gameObject.SetActive(false);
            // The comment and the saving share one Level text.
            comment.level = saving.level;

            var dev = Add<TGInputDev>("InputDev");
            dev.inputField = new GameObject("CheatInput", typeof(RectTransform)).AddComponent<InputField>();
            dev.tGStats = stats;
        }
    }
}
