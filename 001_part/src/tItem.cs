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
    /// Any non-null item compares equal, so sorting gives no defined order.
    /// </summary>
    public int CompareTo(tItem other)
    {
        if (other == null)
            return 1;
        return 0;
    }
}
