// The sand garden: the sand, the monk with the rake, the stones, the dog, the master, the level
// and its buttons.
using System;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// RegisterAll registers this builder under the scene name SceneZG.
        /// </summary>
        [Scene("SceneZG")]
        static void Garden()
        {
            // The sand lies flat: its local z (the heights) is world up, its top at y 0.
            var sandObj = Obj("Sand");
            // Rotating -90° about x maps local z to world y. So the box below, 0.2 deep and
            // centered at local z -0.1, spans world y -0.2 to 0.
            sandObj.transform.rotation = Quaternion.Euler(-90, 0, 0);
            var sand = sandObj.AddComponent<MeshDeformer>();
            sand.plane = sandObj.AddComponent<MeshRenderer>();
            // The same material is both the renderer's material and the deformer's matVertex.
            sand.matVertex = sand.plane.material = Mat("SandVertex");
            sand.matToon = Mat("SandToon");
            // These use the same three fields as the stones' Depress below. The sand has a smaller
            // radius (0.045 against 0.12) and half the force (0.002 against 0.004), with the same
            // depth.
            sand.FLOAT_CLAMP_RADIUS = 0.045f; sand.FORCE_FACTOR = 0.002f; sand.MAX_DEPTH = 0.01f;
            var sandBox = sandObj.AddComponent<BoxCollider>();
            sandBox.size = new Vector3(4, 4, 0.2f);
            sandBox.center = new Vector3(0, 0, -0.1f);

            // The master stands on the far side of the 4 by 4 sand, at z 2.6, past its edge at z
            // 2.
            var master = Obj("Master", null, 0, 0, 2.6f);
            master.tag = "master";
            // A box 1.8 tall centered at y 0.9 spans y 0 to 1.8, so it stands on the object's
            // origin.
            Box(master, 0.6f, 1.8f, 0.6f, 0.9f);
            var trigger = master.AddComponent<DialogueSystemTrigger>();
            // Disabled here. The same trigger is handed to both RakeInput and ZGLevels below.
            trigger.enabled = false;

            // The monk's origin is the rake's head; the figure stands behind it holding the handle.
            // On layer 2 (Ignore Raycast) so the pointer's ray passes through the monk.
            var monk = Obj("Monk", null, 0, 0.07f, -1);
            monk.layer = 2;
            // Height 1.7 centered at 0.85 spans y 0 to 1.7 above the monk's origin, which sits at
            // y 0.07.
            Box(monk, 0.4f, 1.7f, 0.4f, 0.85f);
            var rakeObj = Obj("Rake", monk.transform);
            // Scaled by 2, so in the monk's space the rake collider's 0.38 width covers 0.76, and
            // each bolt step of 0.045 covers 0.09.
            rakeObj.transform.localScale = new Vector3(2, 2, 2);
            var rake = monk.AddComponent<RakeInput>();
            rake.rake = rakeObj.transform;
            rake.rakeCollider = rakeObj.AddComponent<BoxCollider>();
            rake.rakeCollider.size = new Vector3(0.38f, 0.05f, 0.05f);
            rake.spikeBoltsL = new GameObject[5];
            rake.spikeBoltsR = new GameObject[5];
            // Five bolts per side along the rake's x, at ±0.045, ±0.09 and so on to ±0.225, left
            // negative and right positive. Only i 0 and 1 start active on each side.
            for (int i = 0; i < 5; i++)
            {
                rake.spikeBoltsL[i] = Obj("SpikeBoltL" + i, rakeObj.transform, -0.045f * (i + 1));
                rake.spikeBoltsR[i] = Obj("SpikeBoltR" + i, rakeObj.transform, 0.045f * (i + 1));
                rake.spikeBoltsL[i].SetActive(i < 2);
                rake.spikeBoltsR[i].SetActive(i < 2);
            }
            // Both entries are children of the rake, with their z scale halved on the next line.
            rake.queer = new[] { Obj("Queer0", rakeObj.transform).transform, Obj("Queer1", rakeObj.transform).transform };
            foreach (var q in rake.queer) q.localScale = new Vector3(1, 1, 0.5f);
            // RotHelper is a root object, not a child of the monk or the rake.
            rake.rotHelper = Obj("RotHelper").transform;
            rake.spikeDistance = 0.1f;
            rake.speed = 90;
            // A one-second clip, shared by RakeInput and the monk's AudioSource.
            rake.rakeSound = Clip("rake", 1f);
            monk.AddComponent<AudioSource>().clip = rake.rakeSound;
            rake.dsTrigger = trigger;
            rake.deformerOld = sand;
            // Three 1×1 textures that differ only by name, in the order rake, away, master.
            rake.cursorTexture = new[] { new Texture2D(1, 1) { name = "CursorRake" }, new Texture2D(1, 1) { name = "CursorAway" }, new Texture2D(1, 1) { name = "CursorMaster" } };
            rake.message = UIText("Message");
            rake.message.enabled = false;

            // The Figure component goes on the monk, not on figureObj. It holds both the figure
            // and the rake transforms.
            var figureObj = Obj("MonkFigure", monk.transform, -0.05f, -0.1f, 1.1f);
            figureObj.AddComponent<Animator>();
            var figure = monk.AddComponent<Figure>();
            figure.figure = figureObj.transform;
            figure.rake = rakeObj.transform;
            figure.stoneLit = Mat("StoneLit");
            // The stones stand on the sand at the four spots of the level-0 garden; frozen while raking.
            var spots = new[] { new Vector3(-1.1f, 0, 0.9f), new Vector3(0.9f, 0, 1.1f), new Vector3(-0.8f, 0, -1.0f), new Vector3(1.2f, 0, -0.7f) };
            // The array is sized from spots, so adding a spot adds a stone and its slot.
            figure.stones = new Transform[spots.Length];
            for (int i = 0; i < spots.Length; i++)
            {
                // At y 0.125, with a 0.25 tall box centered on the origin, the stone spans y 0 to
                // 0.25, resting on the sand's top.
                var stone = Obj("Stone" + i, null, spots[i].x, 0.125f, spots[i].z);
                stone.tag = "Stone";
                // Kinematic, so gravity and collisions do not move the stone; only scripts that
                // set its transform do.
                stone.AddComponent<Rigidbody>().isKinematic = true;
                Box(stone, 0.3f, 0.25f, 0.3f);
                stone.AddComponent<MeshRenderer>().material = Mat("Stone");
                stone.AddComponent<StoneMove>().Monk = monk.transform;
                var depress = stone.AddComponent<Depress>();
                depress.FLOAT_CLAMP_RADIUS = 0.12f; depress.FORCE_FACTOR = 0.004f; depress.MAX_DEPTH = 0.01f;
                figure.stones[i] = stone.transform;
            }

            // ZGLevels receives references to most of the scene built above and below.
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
            // Both feet are children of the visible figure, not of the monk's origin.
            levels.foot = new[] { Add<Footstep>("FootL", figureObj.transform), Add<Footstep>("FootR", figureObj.transform) };
            // The ground around the sand, just below the sand's top and in four pieces, none under
            // the sand; the dog's toilet, a patch beside the sand (layer 9, where its doings count);
            // and a low wall on layer 10 that the dog turns away from.
            foreach (var (x, z, sx, sz) in new[] { (0f, 4.5f, 14f, 5f), (0f, -4.5f, 14f, 5f), (4.5f, 0f, 5f, 4f), (-4.5f, 0f, 5f, 4f) })
                Box(Obj("Ground", null, x, -0.101f, z), sx, 0.2f, sz);
            var toilet = Obj("DogToilet", null, 3, -0.101f, -1);
            toilet.layer = 9;
            // It spans x 2.5 to 3.5 and z -1.5 to -0.5, at the same height as the ground piece it
            // overlaps.
            Box(toilet, 1, 0.2f, 1);
            var wall = Obj("Obstacle", null, 3, 0, 1.5f);
            wall.layer = 10;
            // 1.5 wide, 0.6 high and centered at 0.3, so it stands on y 0 at z 1.5, between the
            // dog's start at z 0.5 and the far ground.
            Box(wall, 1.5f, 0.6f, 0.2f, 0.3f);
            var dog = Obj("DharmaKit", null, 3, 0, 0.5f);
            dog.tag = "Animal";
            dog.AddComponent<Animator>();
            dog.AddComponent<Rigidbody>();
            Box(dog, 0.25f, 0.3f, 0.5f, 0.15f);
            var kit = dog.AddComponent<DharmaKit>();
            // DogHome is a separate root object at the dog's start position, so it stays put while
            // the dog moves.
            kit.home = Obj("DogHome", null, 3, 0, 0.5f).transform;
            // z -0.25 is the back face of the dog's 0.5-long box, and y 0.15 is the box's center
            // height.
            kit.ass = Obj("DogAss", dog.transform, 0, 0.15f, -0.25f).transform;
            // The Poop object is passed through EngineLoop.Prefab, and only the returned object's
            // transform is stored.
            kit.poop = EngineLoop.Prefab(Obj("Poop")).transform;
            // The dog starts inactive. ZGLevels gets the object itself, not the DharmaKit
            // component.
            dog.SetActive(false);
            levels.dharmaKit = dog;

            var buttonBreak = UIButton<ButtonBreak>("ButtonBreak", b => b.OnClick);
            buttonBreak.zgLevels = levels;
            levels.buttonBreak = buttonBreak.GetComponent<Button>();
            // Only the Button component is disabled; the object stays active. A "click
            // ButtonBreak" command therefore fails the isActiveAndEnabled test in Commands.Pointer
            // until something enables it.
            levels.buttonBreak.enabled = false;

            UIButton<ButtonRake>("ButtonRake", b => b.OnClick).rakeInput = rake;

            var help = UIText("Help");
            var help2 = UIText("Help2");
            var helpS = UIText("HelpS");
            var helpS2 = UIText("HelpS2");
            var buttonControl = UIButton<ButtonControl>("ButtonControl", b => b.OnClick);
            // The button's label is a Text on the button's own object.
            buttonControl.text = buttonControl.gameObject.AddComponent<Text>();
            buttonControl.help = help; buttonControl.help2 = help2; buttonControl.helpS = helpS; buttonControl.helpS2 = helpS2;

            var slider = new GameObject("UISlider", typeof(RectTransform)).AddComponent<Slider>();
            // Whole numbers from 1 to 6, starting at 3. For example, "set UISlider 4" from the
            // player changes it.
            slider.minValue = 1; slider.maxValue = 6; slider.wholeNumbers = true; slider.value = 3;
            var uiSlider = slider.gameObject.AddComponent<UISlider>();
            uiSlider.slider = slider;
            // The float passed by onValueChanged is dropped, because OnValueChanged takes no
            // arguments.
            slider.onValueChanged.AddListener(v => uiSlider.OnValueChanged());

            var buttonStone = UIButton<ButtonStone>("ButtonStone", b => b.OnClick);
            buttonStone.text = buttonStone.gameObject.AddComponent<Text>();
            buttonStone.text.text = "Move\nStones";
            buttonStone.monk = monk;

            var cycle = UIButton<Button01>("Button01", b => b.OnClick);
            cycle.plane = new[] { sand.plane };
            cycle.material = new[] { Mat("Sand0"), Mat("Sand1"), Mat("Sand2") };

            var gardens = UIButton<Button02>("Button02", b => b.OnClick);
            gardens.garden = new[] { Obj("Garden0"), Obj("Garden1") };
            gardens.bounds = new[] { Obj("Bounds0"), Obj("Bounds1") };
            // Only garden 0 and bounds 0 start active, while nr starts at 1.
            gardens.garden[1].SetActive(false);
            gardens.bounds[1].SetActive(false);
            gardens.nr = 1;

            var colorButton = UIButton("ButtonColor");
            // ButtonColor is added with no click listener wired here, unlike the buttons built
            // with UIButton<T>.
            colorButton.gameObject.AddComponent<ButtonColor>().monkHead = Obj("MonkHead", figureObj.transform, 0, 1.6f, 0);
            var reset = UIButton<ButtonReset>("ButtonReset", b => b.OnClick);
            reset.count = UIText("ResetCount");
            // The shockwave is a root object in the scene, not a child of the button.
            reset.shockwave = Add<ParticleSystem>("Shockwave");
            reset.andAgain = Clip("and again");

            // The camera buttons set M for CamMove in the camera scene: held ones take pointer down
            // and up, the others are clicked.
            var rotL = UIButton("ButtonRotL").gameObject; rotL.AddComponent<ButtonRotL>();
            var rotR = UIButton<ButtonRotR>("ButtonRotR", b => b.OnClick);
            var angleU = UIButton("ButtonRotAnU").gameObject; angleU.AddComponent<ButtonRotAnU>();
            var angleD = UIButton("ButtonRotAnD").gameObject; angleD.AddComponent<ButtonRotAnD>();
            var heightU = UIButton("ButtonRotHgU").gameObject; heightU.AddComponent<ButtonRotHgU>();
            var heightD = UIButton("ButtonRotHgD").gameObject; heightD.AddComponent<ButtonRotHgD>();
            var rotateU = UIButton<ButtonRotateU>("ButtonRotateU", b => b.OnClick);
            var rotateD = UIButton<ButtonRotateD>("ButtonRotateD", b => b.OnClick);
            var rotReset = UIButton<ButtonRotReset>("ButtonRotReset", b => b.OnClick);
            // The dolly is in the camera scene, which ZGLevels loads as this scene wakes, so it is
            // wired as soon as that scene is built.
            Action<string, LoadSceneMode> wireDolly = null;
            // wireDolly is declared first as null so the lambda can refer to itself and
            // unsubscribe. It removes itself on the first load of that camera scene, so later
            // loads do not rewire.
            wireDolly = (name, mode) =>
            {
                if (name != "Japanese Temple Scene Camera") return;
                EngineLoop.SceneLoaded -= wireDolly;
                // GameObject.Find only finds active objects, so CameraDolly must be active by the
                // time that scene's load event fires.
                rotReset.camDolly = GameObject.Find("CameraDolly").transform;
            };
            EngineLoop.SceneLoaded += wireDolly;

            var gui = UIToggle<ToggleGUI>("ToggleGUI", t => t.OnValueChanged);
            // onToggle starts true, matching the toggle's isOn, which UIToggle sets to true.
            gui.onToggle = true;
            gui.button02 = gardens.gameObject; gui.slider = slider.gameObject;
            gui.ButRotL = rotL; gui.ButRotR = rotR.gameObject;
            gui.ButRotAngleU = angleU; gui.ButRotAngleD = angleD; gui.ButRotHeightU = heightU; gui.ButRotHeightD = heightD;
            gui.ButtonRotationU = rotateU.gameObject; gui.ButtonRotationD = rotateD.gameObject;
            gui.ButtonStone = buttonStone.gameObject; gui.ButRotReset = rotReset.gameObject;

            var gfx = UIToggle<ToggleGfx>("ToggleGfx", t => t.OnValueChanged);
            gfx.l = new[] { Add<Light>("Sun"), Add<Light>("Lamp") };
            // Both lights get soft shadows; ToggleGfx holds them in the order Sun, Lamp.
            foreach (var light in gfx.l) light.shadows = LightShadows.Soft;

            var sound = UIToggle<ToggleSound>("ToggleSound", t => t.OnValueChanged);

            var toggleHelp = UIToggle<ToggleHelp>("ToggleHelp", t => t.OnValueChanged);
            toggleHelp.onToggle = true;
            toggleHelp.help = help; toggleHelp.help2 = help2; toggleHelp.helpS = helpS; toggleHelp.helpS2 = helpS2;
            // The two main help texts start shown and the two S texts hidden.
            helpS.enabled = helpS2.enabled = false;
            toggleHelp.title = UIText("Title");
            toggleHelp.titleSdw = UIText("TitleShadow");
            toggleHelp.Fps = UIText("Fps").gameObject;
            toggleHelp.Fx = sound.gameObject;
            toggleHelp.Gfx = gfx.gameObject;
            toggleHelp.Col = colorButton.gameObject;
            toggleHelp.Panel = UIImage("Panel").gameObject;
            toggleHelp.button01 = cycle.gameObject;
            toggleHelp.buttonControl = buttonControl.gameObject;
            // ButtonScene is created with no click listener.
            toggleHelp.buttonScene = UIButton("ButtonScene").gameObject;
        }
    }
}
