// Stand-in for the Unity engine, not Unity itself: UnityEvent and the UI's Text and Button.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }

        /// <summary>
        /// A listener on a cloned object calls the clone.
        /// </summary>
        internal UnityEvent Clone(Dictionary<Object, Object> map)
        {
            var e = new UnityEvent();
            foreach (UnityAction call in calls)
                e.calls.Add(call.Target is Object o && map.TryGetValue(o, out Object m) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), m, call.Method) : call);
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
