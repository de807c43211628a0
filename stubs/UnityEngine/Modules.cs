// Stand-in for Unity's UI, events and scenes: called members only, nothing drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public bool enabled = true;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// No arguments here; Unity's constructor needs an EventSystem.
    /// </summary>
    public class PointerEventData
    {
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.loading = name;

        public static Scene GetActiveScene() => new Scene { name = Engine.active };
    }
}
