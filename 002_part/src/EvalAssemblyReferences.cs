/*
 * Holds a fixed array of assemblies: the executing one plus the assemblies that define each listed
 * type, found through a typeof lookup on that type.
 */
using System;
using System.Reflection;

[System.Serializable]
class EvalAssemblyReferences
{
    [NonSerialized]
    public static readonly Assembly[] Value = new Assembly[]
    {
        Assembly.GetExecutingAssembly(),
        typeof(UnityEngine.AssetBundleCreateRequest).Assembly,
        typeof(object).Assembly,
        typeof(UnityEngine.EventSystems.EventHandle).Assembly,
        typeof(AppodealAds.Unity.Api.Appodeal).Assembly,
        typeof(Boo.Lang.AbstractGenerator).Assembly,
        typeof(UnityScript.UnityScriptCompiler).Assembly
    };
}
