// Stand-in for iTweenPath (iTween's path component): named node lists that the scenes place and tweens follow.
#pragma warning disable CS8981
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named path. Each one registers itself when it awakes or is enabled; GetPath finds it by name
/// (ignoring case) when asked, so a name set right after AddComponent is found too.
/// </summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    static readonly List<iTweenPath> registered = new List<iTweenPath>();

    void Awake() { Register(); }
    void OnEnable() { Register(); }
    void OnDestroy() { registered.Remove(this); }

    void Register()
    {
        registered.Remove(this);
        registered.Add(this);
    }

    /// <summary>A copy of the nodes of the path with that name (the latest registered), or null.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        for (int i = registered.Count - 1; i >= 0; i--)
        {
            iTweenPath path = registered[i];
            if (path != null && string.Equals(path.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
                return path.nodes.ToArray();
        }
        Debug.Log("iTweenPath: no path named " + requestedName);
        return null;
    }

    public static Vector3[] GetPathReversed(string requestedName)
    {
        Vector3[] path = GetPath(requestedName);
        if (path != null) System.Array.Reverse(path);
        return path;
    }
}
