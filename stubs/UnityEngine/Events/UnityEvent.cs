// Stand-in for Unity's UnityEvent: listeners called in order; a copy made by Instantiate points its listeners at the copy.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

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

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<System.Delegate> listeners = new List<System.Delegate>();

        internal override List<System.Delegate> Listeners
        {
            get { return listeners; }
        }

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
