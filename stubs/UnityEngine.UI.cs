// Stand-in for Unity's UI.
namespace UnityEngine.UI;

public class Button : Component
{
    public bool interactable = true;
}

public class Text : Component
{
    public string text;
}
