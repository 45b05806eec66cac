using UnityEngine;
using System;

/// <summary>
/// Pairs an internal name with the shown name.
/// </summary>
public class tItem : IComparable<tItem>
{
    public string realName;
    public string gameName;
    public tItem(string newRealName, string newGameName)
    {
        realName = newRealName;
        gameName = newGameName;
    }
    /// <summary>
    /// Orders by the shown name; a null item sorts first.
    /// </summary>
    public int CompareTo(tItem other)
    {
        if (other == null)
            return 1;
        return gameName.CompareTo(other.gameName);
    }
}
