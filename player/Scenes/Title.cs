// The title screen and the camera scene that the title and every exercise add.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("SceneTitle")]
        static void Title()
        {
            // SweepLevels keeps progress only when it finds a P, and this scene is the one that
            // makes it.
            Add<P>("P");
            // All six buttons call methods on this one ButtonStartScene.
            var start = Add<ButtonStartScene>("Title");
            UIButton("ButtonStart", start.OnStartGame);
            UIButton("ButtonGarden", start.OnClickGarden);
            UIButton("ButtonSweep", start.OnClickSweep);
            UIButton("ButtonGong", start.OnClickGong);
            UIButton("ButtonMedi", start.OnClickMedi);
            UIButton("ButtonKinhin", start.OnClickKinhin);
            var figure = Obj("TaijiFigure", null, 0, 0.5f, 2);
            figure.AddComponent<Animator>();
            figure.AddComponent<Taiji>();
        }

        /// <summary>
        /// SweepLevels loads this scene additively when it is the only scene loaded, which gives
        /// the exercise its camera and ambient sound.
        /// </summary>
        [Scene("Japanese Temple Scene Camera")]
        static void Camera()
        {
            var dolly = Add<cameraDolly>("CameraDolly").transform;
            // The joint is 7.22 above the dolly and the pole 7.64 behind the joint. The camera
            // under the pole then turns to face the dolly.
            var joint = Add<cameraJoint>("CameraJoint", dolly, 0, 7.22f, 0).transform;
            var pole = Add<cameraPole>("CameraPole", joint, 0, 0, -7.64f).transform;
            var cam = MainCamera(pole);
            var move = cam.AddComponent<CamMove>();
            move.dolly = dolly; move.camJoint = joint; move.camPole = pole;
            move.speed = 1f; move.bounds = 5f;
            cam.transform.LookAt(dolly);
            var sound = Obj("Ambient");
            sound.AddComponent<AudioSource>();
            sound.AddComponent<CYTARIASound>().day = Clips("temple day ", 3, 20f);
        }
    }
}
