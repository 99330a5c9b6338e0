// The master's dialogue scene, the evaluation screen, and the dialogue database: every conversation
// that Dialog names, one placeholder line each spoken by the master; the stories' lines and the
// failure's carry the DialogueTriggers events.
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Events;

namespace Player
{
    public static partial class Scenes
    {
        [Assets]
        static void Conversations()
        {
            // One DialogueTriggers instance is shared by every entry's listeners.
            var triggers = ScriptableObject.CreateInstance<DialogueTriggers>();
            // Four titles map to increment methods. Every other title gets no story listener.
            var stories = new Dictionary<string, UnityAction>
            {
                ["StoryChild"] = triggers.IncrementSuccessAll, ["Metta1"] = triggers.IncrementBitMore,
                ["StoryThief"] = triggers.IncrementBit, ["Metta2"] = triggers.IncrementBitLittle
            };
            // Eight conversations, each holding one entry whose text is its own title.
            foreach (var title in new[] { "Start Conversation", "Rel WorldView Conversation", "StoryChild", "Metta1", "StoryThief", "Metta2", "Success", "Failure" })
            {
                var line = new DialogueEntry { text = title };
                if (stories.TryGetValue(title, out var story))
                {
                    line.onExecute.AddListener(story);
                    // Added after the story's increment, so it runs after it. It looks up Dialog
                    // each time the entry runs, not when the database is built.
                    line.onExecute.AddListener(() => Object.FindObjectOfType<Dialog>().UpdateLevel());
                }
                // Failure also gets RepeatScene. Success gets no listener at all.
                if (title == "Failure") line.onExecute.AddListener(triggers.RepeatScene);
                var conversation = new Conversation { title = title };
                conversation.dialogueEntries.Add(line);
                DialogueDatabase.Add(conversation);
            }
        }

        [Scene("SceneMasterDialogue")]
        static void MasterDialogue()
        {
            // Three places spread by 3, at x -3, 0 and 3.
            var places = Places("Place", 3, 3);
            var comun = Obj("Comun").transform;
            // comun starts at the first place, and the master is its child at its origin, so it
            // moves with it.
            comun.position = places[0].position;
            var master = Obj("Master", comun);
            var cTrigger = master.AddComponent<ConversationTrigger>();
            // Both triggers start disabled. DialogueState and Dialog get references to them below.
            cTrigger.enabled = false;
            var dSTrigger = master.AddComponent<DialogueSystemTrigger>();
            dSTrigger.enabled = false;
            master.AddComponent<DialogueState>().cTrigger = cTrigger;
            // The speech bubble is a child of comun, 2 above it.
            Add<SpeechBubbleRotate>("SpeechBubble", comun, 0, 2, 0);
            var sand = Add<MeshDeformer>("Sand");
            sand.plane = sand.gameObject.AddComponent<MeshRenderer>();
            var dialog = Add<Dialog>("Dialog");
            dialog.cTrigger = cTrigger;
            dialog.dSTrigger = dSTrigger;
            dialog.meshDeformer = sand;
            dialog.places = places;
            dialog.comun = comun;
            // A single 1×1 texture named cursor.
            dialog.cursorTexture = new[] { new Texture2D(1, 1) { name = "cursor" } };
            dialog.cloth = Mat("cloth");
        }

        [Scene("SceneEval")]
        static void Eval()
        {
            var eval = Add<CYTARIAEvaluation>("Evaluation");
            eval.rank = UIText("Rank");
            eval.rankBig = UIText("RankBig");
            var back = Add<ButtonStartScene>("Return");
            // The button's click calls OnClickReturn on the ButtonStartScene on the Return object,
            // not on the button itself.
            UIButton("ButtonReturn", back.OnClickReturn);
            // The demo script is given SceneTitle as its scene.
            Add<DemoScript>("Demo").scene = "SceneTitle";
        }
    }
}
