// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the members the scripts call.
// Nothing is drawn: the start program prints the visible Texts, Buttons and Images.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void RemoveAllListeners() => listeners = null;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
}
