// Stand-in for the game engine's UI components (UnityEngine.UI): a text and an image, read by the start.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
