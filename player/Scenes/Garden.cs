// The sand garden: the sand, the monk with the rake, the master, the level and its buttons.
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("SceneZG")]
        static void Garden()
        {
            // The sand lies flat: its local z (the heights) is world up, its top at y 0.
            var sandObj = Obj("Sand");
            sandObj.transform.rotation = Quaternion.Euler(-90, 0, 0);
            var sand = sandObj.AddComponent<MeshDeformer>();
            sand.plane = sandObj.AddComponent<MeshRenderer>();
            sand.matVertex = sand.plane.material = Mat("SandVertex");
            sand.matToon = Mat("SandToon");
            sand.FLOAT_CLAMP_RADIUS = 0.045f; sand.FORCE_FACTOR = 0.002f; sand.MAX_DEPTH = 0.01f;
            var sandBox = sandObj.AddComponent<BoxCollider>();
            sandBox.size = new Vector3(4, 4, 0.2f);
            sandBox.center = new Vector3(0, 0, -0.1f);

            var master = Obj("Master", null, 0, 0, 2.6f);
            master.tag = "master";
            Box(master, 0.6f, 1.8f, 0.6f, 0.9f);
            var trigger = master.AddComponent<DialogueSystemTrigger>();
            trigger.enabled = false;

            // The monk's origin is the rake's head; the figure stands behind it holding the handle.
            // On layer 2 (Ignore Raycast) so the pointer's ray passes through the monk.
            var monk = Obj("Monk", null, 0, 0.07f, -1);
            monk.layer = 2;
            var rakeObj = Obj("Rake", monk.transform);
            rakeObj.transform.localScale = new Vector3(2, 2, 2);
            var rake = monk.AddComponent<RakeInput>();
            rake.rake = rakeObj.transform;
            rake.rakeCollider = rakeObj.AddComponent<BoxCollider>();
            rake.rakeCollider.size = new Vector3(0.38f, 0.05f, 0.05f);
            rake.spikeBoltsL = new GameObject[5];
            rake.spikeBoltsR = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                rake.spikeBoltsL[i] = Obj("SpikeBoltL" + i, rakeObj.transform, -0.045f * (i + 1));
                rake.spikeBoltsR[i] = Obj("SpikeBoltR" + i, rakeObj.transform, 0.045f * (i + 1));
                rake.spikeBoltsL[i].SetActive(i < 2);
                rake.spikeBoltsR[i].SetActive(i < 2);
            }
            rake.queer = new[] { Obj("Queer0", rakeObj.transform).transform, Obj("Queer1", rakeObj.transform).transform };
            foreach (var q in rake.queer) q.localScale = new Vector3(1, 1, 0.5f);
            rake.rotHelper = Obj("RotHelper").transform;
            rake.spikeDistance = 0.1f;
            rake.speed = 90;
            rake.rakeSound = Clip("rake", 1f);
            monk.AddComponent<AudioSource>().clip = rake.rakeSound;
            rake.dsTrigger = trigger;
            rake.cursorTexture = new[] { new Texture2D(1, 1) { name = "CursorRake" }, new Texture2D(1, 1) { name = "CursorAway" }, new Texture2D(1, 1) { name = "CursorMaster" } };
            rake.message = UIText("Message");
            rake.message.enabled = false;

            var figureObj = Obj("MonkFigure", monk.transform, -0.05f, -0.1f, 1.1f);
            figureObj.AddComponent<Animator>();
            var figure = monk.AddComponent<Figure>();
            figure.figure = figureObj.transform;
            figure.rake = rakeObj.transform;
            figure.stones = new Transform[0];
            figure.stoneLit = Mat("StoneLit");

            var levels = Add<ZGLevels>("ZGLevels");
            levels.monk = monk.transform;
            levels.dsTrigger = trigger;
            levels.rakeInput = rake;
            levels.meshDeformer = sand;
            levels.pad = Obj("HelpPad");
            levels.mouse = UIImage("Mouse");
            levels.mouseButtons = UITexts("MouseButton", 3);
            levels.mouseLines = UIImages("MouseLine", 3);
            levels.levelText = UIText("LevelText");
            levels.foot = new[] { Add<Footstep>("FootL", figureObj.transform), Add<Footstep>("FootR", figureObj.transform) };
            levels.dharmaKit = Obj("DharmaKit");
            levels.dharmaKit.SetActive(false);

            var breakButton = UIButton("ButtonBreak");
            var buttonBreak = breakButton.gameObject.AddComponent<ButtonBreak>();
            buttonBreak.zgLevels = levels;
            breakButton.onClick.AddListener(buttonBreak.OnClick);
            breakButton.enabled = false;
            levels.buttonBreak = breakButton;

            var rakeButton = UIButton("ButtonRake");
            var buttonRake = rakeButton.gameObject.AddComponent<ButtonRake>();
            buttonRake.rakeInput = rake;
            rakeButton.onClick.AddListener(buttonRake.OnClick);

            var help = UIText("Help");
            var help2 = UIText("Help2");
            var helpS = UIText("HelpS");
            var helpS2 = UIText("HelpS2");
            var controlButton = UIButton("ButtonControl");
            var buttonControl = controlButton.gameObject.AddComponent<ButtonControl>();
            buttonControl.text = controlButton.gameObject.AddComponent<Text>();
            buttonControl.help = help; buttonControl.help2 = help2; buttonControl.helpS = helpS; buttonControl.helpS2 = helpS2;
            controlButton.onClick.AddListener(buttonControl.OnClick);

            var slider = new GameObject("UISlider", typeof(RectTransform)).AddComponent<Slider>();
            slider.minValue = 1; slider.maxValue = 6; slider.wholeNumbers = true; slider.value = 3;
            var uiSlider = slider.gameObject.AddComponent<UISlider>();
            uiSlider.slider = slider;
            slider.onValueChanged.AddListener(v => uiSlider.OnValueChanged());
        }
    }
}
