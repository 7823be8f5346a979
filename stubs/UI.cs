// A plain stand-in for Unity's UI package, not a rebuild of it: the members that the scripts read,
// and click and change handlers that the console player calls.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
        public Action onValueChanged;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public Action onClick;
    }
}

// The scripts name these namespaces and use nothing from them; a namespace needs a type to exist.
namespace UnityEngine.SceneManagement { class Placeholder { } }
namespace UnityEngine.Advertisements { class Placeholder { } }
namespace UnityStandardAssets.CrossPlatformInput { class Placeholder { } }
