using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the placeholder objects a scene would hold, the way the editor would.
static class Scene
{
    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject();
        go.name = name;
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component
    {
        return (T)go.AddComponent(typeof(T).Name);
    }

    // A menu root off screen with Button1..N, each holding a TextMesh.
    public static GameObject Menu(string name, int buttons)
    {
        GameObject root = Obj(name);
        root.transform.localPosition = new Vector3(500, 500, 500);
        for (int i = 1; i <= buttons; i++) Text("Button" + i, root.transform);
        return root;
    }

    public static GameObject Text(string name, Transform parent = null)
    {
        GameObject go = Obj(name, parent);
        go.Add<TextMesh>();
        go.Add<MeshRenderer>();
        return go;
    }

    // A trigger box tagged "HeroTrigger" on the owner, holding the given script.
    public static T Trigger<T>(GameObject owner) where T : Component
    {
        GameObject go = Obj("Trigger", owner.transform);
        go.tag = "HeroTrigger";
        go.transform.localPosition = Vector3.zero;
        go.Add<BoxCollider2D>().isTrigger = true;
        return go.Add<T>();
    }

    // Script exceptions the stand-in logged since the given log length.
    public static int Errors(int from)
    {
        return Debug.s_log.Skip(from).Count(l => l.Contains("Exception"));
    }

    public static Color CaptionColor(GameObject menu, int button)
    {
        return menu.transform.Find("Button" + button).GetComponent<TextMesh>().renderer.material.color;
    }
}
