// Stand-in for the Unity engine's UI module: Text, Image, Button and ScrollRect.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour { }

    public class ScrollRect : Behaviour { }
}
