// Stand-in of the game engine's UI and events, not the engine: buttons that run their listeners
// and texts that keep what is shown.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Text : Component
    {
        public string text = "";

        public Color color;
    }
}
