// Stand-in for the Unity engine's UI components: they keep their text, sprite and colour; nothing is
// drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable { }
}
