// Stand-in for UnityEngine.UI's graphics: Text, Image, Mask and the text measuring the game asks for. Value holders, no rendering;
// the player loop's "show" prints a Text's text and an Image's sprite.
namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { generationExtents = extents, fontSize = fontSize };
        }
    }

    public struct TextGenerationSettings
    {
        public Vector2 generationExtents;
        public int fontSize;
    }

    /// <summary>Measures text as lines of fontSize * 1.2 height, a character being half fontSize wide.</summary>
    public class TextGenerator
    {
        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            float charWidth = settings.fontSize * 0.5f, width = settings.generationExtents.x;
            int lines = 0;
            foreach (var line in (str ?? "").Split('\n'))
                lines += width <= charWidth ? 1 : System.Math.Max(1, (int)System.Math.Ceiling(line.Length * charWidth / width));
            return lines * settings.fontSize * 1.2f;
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        public bool preserveAspect { get; set; }
    }

    public class Mask : UIBehaviour { }
}
