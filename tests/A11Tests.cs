/*
 * Checks that a LanguageManager made while Application.systemLanguage is Russian or English
 * returns that language's text for a key, keeps the line break in a multi-line text, and hands
 * back an unknown or malformed key unchanged without logging an error.
 */
using EngineHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class A11Tests
{
    [Fact]
    public void A11_LocalizedTexts()
    {
        Host.Reset();
        Application.systemLanguage = SystemLanguage.Russian;
        Assert.Equal("Здоровье", ScriptableObject.CreateInstance<LanguageManager>().Get("Journal/JHealth"));
        Application.systemLanguage = SystemLanguage.English;
        LanguageManager lm = ScriptableObject.CreateInstance<LanguageManager>();
        Assert.Equal("Health", lm.Get("Journal/JHealth"));
        Assert.Equal("An old well.\nThe water is dark.", lm.Get("Info/Well"));
        Assert.Equal("Info/Missing", lm.Get("Info/Missing"));
        Assert.Equal("not a path[", lm.Get("not a path["));
        Assert.Empty(Host.Errors);
    }
}
