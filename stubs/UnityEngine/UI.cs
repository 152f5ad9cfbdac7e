// Stand-in for the Unity engine's UI parts: each keeps only whether it is drawn (enabled) and,
// for Text, its text. EventSystems and Rendering are imported by scripts and not used.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class RawImage : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.Rendering
{
}
