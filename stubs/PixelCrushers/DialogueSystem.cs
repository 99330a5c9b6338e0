// Stand-in for the Dialogue System library: the types the game's scripts use, a database of
// conversations that the host registers, and what runs a conversation line by line.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>One line, spoken by the speaker; onExecute runs when it shows.</summary>
    public class DialogueEntry
    {
        public string text = string.Empty;
        public UnityEvent onExecute = new UnityEvent();
    }

    public class Conversation
    {
        public string title;
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();
    }

    /// <summary>The conversations the game knows, by title.</summary>
    public static class DialogueDatabase
    {
        static readonly Dictionary<string, Conversation> conversations = new Dictionary<string, Conversation>();
        public static void Add(Conversation c) => conversations[c.title] = c;
        public static Conversation GetConversation(string title) =>
            title != null && conversations.TryGetValue(title, out var c) ? c : null;
    }

    public class CharacterInfo
    {
        public Transform transform;
    }

    public class FormattedText
    {
        public string text = string.Empty;
    }

    public class Subtitle
    {
        public CharacterInfo speakerInfo;
        public FormattedText formattedText;
    }

    public class Usable : MonoBehaviour { }

    public static class DialogueManager
    {
        /// <summary>Game seconds each line stays: less than a fade takes to load its scene, so a
        /// line whose event fades away (RepeatScene) still sees its conversation end.</summary>
        public static float lineSeconds = 1f;

        public static bool StartConversation(string title, Transform speaker)
        {
            var conversation = DialogueDatabase.GetConversation(title);
            if (conversation == null)
            {
                Debug.LogWarning("Dialogue System: Conversation '" + title + "' not found in database.");
                return false;
            }
            var run = speaker.gameObject.AddComponent<ActiveConversation>();
            run.Begin(conversation, speaker);
            return true;
        }
    }

    /// <summary>Runs one conversation: OnConversationStart, each line as OnConversationLine with its
    /// event, then OnConversationEnd, sent to the speaker's object.</summary>
    public class ActiveConversation : MonoBehaviour
    {
        Conversation conversation;
        Transform speaker;
        int line = -1;
        float next;

        internal void Begin(Conversation c, Transform s)
        {
            conversation = c; speaker = s;
            Tell("OnConversationStart", speaker);
            Show();
        }

        void Tell(string message, object arg) => speaker.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);

        void Show()
        {
            line++;
            next = Time.time + DialogueManager.lineSeconds;
            if (line >= conversation.dialogueEntries.Count)
            {
                Tell("OnConversationEnd", speaker);
                Destroy(this);
                return;
            }
            var entry = conversation.dialogueEntries[line];
            Tell("OnConversationLine", new Subtitle
            {
                speakerInfo = new CharacterInfo { transform = speaker },
                formattedText = new FormattedText { text = entry.text }
            });
            entry.onExecute.Invoke();
        }

        void Update()
        {
            if (Time.time >= next) Show();
        }
    }

    /// <summary>Starts its conversation when enabled.</summary>
    public class ConversationTrigger : MonoBehaviour
    {
        public string conversation;
        void OnEnable() => DialogueManager.StartConversation(conversation, transform);
    }

    /// <summary>A behaviour that scripts enable and disable.</summary>
    public class DialogueSystemTrigger : MonoBehaviour { }
}
