// Stand-in for the Unity engine: UI text, scenes and pointer data.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    /// <summary>No scene files exist here: the host builds what a scene holds.</summary>
    public static class SceneManager
    {
        static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Makes the index the active scene and drops every object of the scene it leaves.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            foreach (var gameObject in Host.objects.ToList()) Object.Destroy(gameObject);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}

// The scripts import these and use nothing from them; a namespace is only seen through a type in it.
namespace TMPro { class Empty { } }
namespace UnityEngine.Android { class Empty { } }
namespace UnityEngine.Video { class Empty { } }
namespace UnityEngine.Events { class Empty { } }
namespace UnityEngine.Networking { class Empty { } }
