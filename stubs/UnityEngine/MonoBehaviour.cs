// Stand-in for Unity's MonoBehaviour: messages called by name, Invoke by method name and coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvoke(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            EngineLoop.StartCoroutine(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this);
        }

        /// <summary>
        /// Calls a parameterless or one-argument message declared anywhere in the type's hierarchy,
        /// at any access level; returns what it returned, or null when there is no such method.
        /// </summary>
        internal object SendMessageIfExists(string methodName, object argument = null)
        {
            MethodInfo method = FindMethod(GetType(), methodName, argument == null ? 0 : 1);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(this, argument == null ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                EngineLoop.Report(e.InnerException);
                return null;
            }
        }

        private static readonly System.Collections.Generic.Dictionary<string, MethodInfo> methods = new System.Collections.Generic.Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(System.Type type, string methodName, int parameterCount)
        {
            string key = type.FullName + ":" + methodName + ":" + parameterCount;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                found = LookUpMethod(type, methodName, parameterCount);
                methods[key] = found;
            }
            return found;
        }

        private static MethodInfo LookUpMethod(System.Type type, string methodName, int parameterCount)
        {
            // Stops before MonoBehaviour, so a method declared on MonoBehaviour or its bases is
            // never found. The first method with the right name and parameter count wins, whatever
            // its parameter type.
            for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName && method.GetParameters().Length == parameterCount)
                    {
                        return method;
                    }
                }
            }
            return null;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal float waitUntil = -1f;
        internal float waitUntilRealtime = -1f;
        internal int waitFrame = -1;
        internal Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Unity derives this class from CustomYieldInstruction; here it is a plain YieldInstruction.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
