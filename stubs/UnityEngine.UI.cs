// Stand-in for Unity's UI and event system namespaces: the Text that the game's pages show values on,
// and one empty type so that the scripts' using directive for EventSystems resolves.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
