// The gong exercise and the walking meditation, with the clip data of their strike and walk.
using System.Linq;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        [Assets]
        static void GongAssets()
        {
            // Each (time, name) pair is an event on the clip. The strike fires GongHit halfway
            // through its length of 1. Kinhin, with length 2, fires LeftStep at 0.5 and RightStep
            // at 1.5, one step in each half.
            Animator.RegisterClip("SitGongOnce", 1f, false, "SitGongWait", (0.5f, "GongHit"));
            Animator.RegisterClip("Kinhin", 2f, true, null, (0.5f, "LeftStep"), (1.5f, "RightStep"));
        }

        [Scene("SceneGong")]
        static void Gong()
        {
            var levels = Add<GongLevels>("GongLevels");
            // Both monks are built the same way by GongMonk, 2 apart on z. They differ only in the
            // control component added after.
            var monk = GongMonk("Monk", 0, 0, -1);
            var master = GongMonk("Master", 0, 0, 1);
            // GongControl goes on the player's monk, and GongControlMaster on the master.
            var control = monk.gameObject.AddComponent<GongControl>();
            control.master = master.transform;
            control.bellRythm = Clip("bell rythm", 2f);
            levels.mov = monk;
            levels.movMaster = master;
            levels.contrMonk = control;
            levels.contrMaster = master.gameObject.AddComponent<GongControlMaster>();
            levels.levelText = UIText("LevelText");
            // Three places spread by 2, at x -2, 0 and 2 under a parent named Places.
            levels.places = Places("Places", 3, 2f);
            levels.comun = Obj("Comun").transform;
            levels.pad = Obj("Pad");
            // The pad starts inactive. The mouse image, button texts and lines are moved under it
            // below, so they are hidden with it.
            levels.pad.SetActive(false);
            levels.mouse = UIImage("Mouse");
            levels.mouseButtons = UITexts("MouseButton", 3);
            levels.mouseLines = UIImages("MouseLine", 3);
            foreach (var t in new Component[] { levels.mouse }.Concat(levels.mouseButtons).Concat(levels.mouseLines))
                t.transform.SetParent(levels.pad.transform, false);
        }

        static GongMovement GongMonk(string name, float x, float y, float z)
        {
            var g = Obj(name, null, x, y, z);
            g.AddComponent<Animator>();
            // Each monk gets its own 3-second gong clip, shared by its AudioSource and its
            // GongMovement.
            var gong = Clip("gong", 3f);
            g.AddComponent<AudioSource>().clip = gong;
            var mov = g.AddComponent<GongMovement>();
            mov.gongSound = gong;
            mov.sitting = Clip("sitting", 1f);
            mov.stickGong = Obj("StickGong", g.transform);
            // The stick and the sitting skirt start hidden; the standing skirt is shown.
            mov.stickGong.SetActive(false);
            mov.skirt = Obj("Skirt", g.transform);
            mov.sitSkirt = Obj("SitSkirt", g.transform);
            mov.sitSkirt.SetActive(false);
            mov.dust = Add<ParticleSystem>("Dust", g.transform);
            return mov;
        }

        [Scene("SceneKinhin")]
        static void Kinhin()
        {
            var monk = KinhinMonk("Monk", 0, 0, -1);
            monk.gameObject.AddComponent<KhControl>();
            var master = KinhinMonk("Master", 0, 0, 1);
            // KhContrMaster goes on the master and is pointed at the player's monk, with 8 steps
            // to go.
            var control = master.gameObject.AddComponent<KhContrMaster>();
            control.monk = monk.transform;
            control.stepsToGo = 8;
            // The scene's own camera, behind and above the player's monk, following it.
            var follow = MainCamera(null, 0, 2, -4).AddComponent<CameraFollow>();
            follow.target = monk.gameObject;
            follow.offset = new Vector3(0, 2, -3);
        }

        static KhContrMovement KinhinMonk(string name, float x, float y, float z)
        {
            var g = Obj(name, null, x, y, z);
            g.AddComponent<Animator>();
            var mov = g.AddComponent<KhContrMovement>();
            mov.animSpeed = 1f;
            return mov;
        }
    }
}
