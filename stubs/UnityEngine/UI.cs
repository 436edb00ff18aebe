// Stand-in for Unity's UI (UnityEngine.UI) and the unused social platform namespaces.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>
    /// Button here has no onClick event or click handling, unlike Unity's Button.
    /// </summary>
    public class Button : Behaviour { }
}

// SceneTop names these namespaces but uses nothing from them.
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { } }

namespace UnityEngine.SocialPlatforms.GameCenter { public class GameCenterPlatform { } }
