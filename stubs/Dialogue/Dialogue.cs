// Stand-in for a dialogue system (DialogueFile/DialogueManager/Dialogue); not that product. Plain XML text.
// Format: <dialogues><dialogue id="intro"><choice speaker="Old man" text="Hi" userData="1"><choice .../></choice></dialogue></dialogues>
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class DialogueFile : ScriptableObject
{
    public string xml;
}

public class DialogueManager
{
    private readonly Dictionary<string, XElement> dialogues = new Dictionary<string, XElement>();

    public static DialogueManager LoadDialogueFile(DialogueFile file)
    {
        var manager = new DialogueManager();
        foreach (XElement d in XElement.Parse(file.xml).Elements("dialogue"))
        {
            manager.dialogues[(string)d.Attribute("id")] = d;
        }
        return manager;
    }

    public Dialogue GetDialogue(string id)
    {
        if (!dialogues.TryGetValue(id, out XElement d))
        {
            throw new KeyNotFoundException("No dialogue with id " + id);
        }
        return new Dialogue(Dialogue.Read(d));
    }
}

public class Dialogue
{
    public class Choice
    {
        public string speaker;
        public string dialogue;
        public string userData;
        internal Choice[] children;
    }

    private Choice[] current;

    internal Dialogue(Choice[] top)
    {
        current = top;
    }

    internal static Choice[] Read(XElement parent)
    {
        return parent.Elements("choice").Select(c => new Choice
        {
            speaker = (string)c.Attribute("speaker") ?? "",
            dialogue = (string)c.Attribute("text") ?? "",
            userData = (string)c.Attribute("userData") ?? "",
            children = Read(c)
        }).ToArray();
    }

    public Choice[] GetChoices()
    {
        return (Choice[])current.Clone();
    }

    public void PickChoice(Choice choice)
    {
        current = choice.children;
    }
}
