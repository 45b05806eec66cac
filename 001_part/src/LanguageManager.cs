/*
 * A lazily created singleton that loads a localization XML from Resources and returns element text
 * by XPath.
 */
using UnityEngine;
using System;
using System.Xml;

public class LanguageManager : ScriptableObject
{
    private XmlDocument mainDoc;
    private XmlElement root;
    private TextAsset textAsset;
    private static LanguageManager instance = null;
    public static LanguageManager Instance
    {
        get
        {
            // Created lazily; Awake loads the system language.
            if (instance == null)
                instance = ScriptableObject.CreateInstance<LanguageManager>();
            return instance;
        }
    }
    void Awake()
    {
        // Any system language other than English loads the Russian file.
        LoadLanguage(Application.systemLanguage == SystemLanguage.English ? "en" : "ru");
    }
    public void LoadLanguage(string language)
    {
        // Any language code other than "en" falls back to ru.
        if (language == "en")
            textAsset = Resources.Load("Localization/en") as TextAsset;
        else
            textAsset = Resources.Load("Localization/ru") as TextAsset;
        mainDoc = new XmlDocument();
        // With no resolver, external entities and DTDs in the XML are not fetched.
        mainDoc.XmlResolver = null;
        mainDoc.LoadXml(textAsset.text);
        root = mainDoc.DocumentElement;
    }
    /// <summary>
    /// The path is an XPath relative to the root element. For example, "Journal/JHealth" selects
    /// the JHealth element under Journal.
    /// </summary>
    public string Get(string path)
    {
        try
        {
            XmlNode node = root.SelectSingleNode(path);
            // A missing node returns the path unchanged, so untranslated keys show up as the key
            // text.
            if (node == null)
                return path;
            string text = node.InnerText;
            // Turns the two-character sequence backslash-n in the XML into a real line break.
            text = text.Replace("\\n", "\n");
            return text;
        }
        catch (Exception)
        {
            // Any exception, such as an invalid XPath, also returns the path unchanged.
            return path;
        }
    }
}
