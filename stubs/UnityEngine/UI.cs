// Stand-in for Unity's UI components (UnityEngine.UI Graphic, Image, Text, InputField; UnityEngine.CanvasGroup): they hold values, nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
