// Stand-in for Unity's UnityEvent: listeners called in order; a copy made by Instantiate points its listeners at the copy.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract List<System.Delegate> Listeners { get; }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<System.Delegate> listeners = new List<System.Delegate>();

        internal override List<System.Delegate> Listeners
        {
            get { return listeners; }
        }

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
