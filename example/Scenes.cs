using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene builders the host registers by name: every static method Build{Scene}() of this
/// class builds that scene's objects (the scenes themselves are not written).
/// </summary>
public static partial class Scenes
{
    public static void RegisterAll()
    {
        foreach (MethodInfo method in typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            if (method.Name.StartsWith("Build") && method.GetParameters().Length == 0)
            {
                MethodInfo builder = method;
                EngineHost.RegisterScene(method.Name.Substring("Build".Length), () => builder.Invoke(null, null));
            }
        }
    }
}
