// Not part of Unity: the engine's frame loop, which the start and the tests drive in place of the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string methodName;
            public float due;
            public float repeatRate;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();

        /// <summary>
        /// Exceptions thrown inside callbacks; like Unity, the loop logs them and goes on.
        /// </summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>
        /// Every live GameObject of the scene (prefab assets are not in it).
        /// </summary>
        public static List<GameObject> Objects
        {
            get
            {
                List<GameObject> live = new List<GameObject>();
                foreach (GameObject go in objects)
                {
                    if (go.InScene)
                    {
                        live.Add(go);
                    }
                }
                return live;
            }
        }

        /// <summary>
        /// A prefab asset: it and what is parented under it get no callbacks and are not in the scene.
        /// </summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            // The frame's delta passes through unchanged, however large. Unity clamps
            // Time.deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live && !behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    IEnumerator routine = behaviour.SendMessageIfExists("Start") as IEnumerator;
                    if (routine != null)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            // Physics steps exactly once per frame, whatever deltaTime is, and no FixedUpdate
            // message is sent from this loop. Unity steps on a fixed timestep, which can run zero
            // or several times in one frame.
            Physics2D.Step();
            CallLive("Update");
            RunInvokes();
            RunCoroutines();
            CallLive("LateUpdate");
            RunDestroys();
            SceneManager.LoadPending();
            RunDestroys();
        }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0f; t < seconds - deltaTime * 0.5f; t += deltaTime)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>
        /// Destroys every scene object and forgets pending work, as a fresh player would start.
        /// Prefabs, scene builders and PlayerPrefs stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects)
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            invokes.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            Exceptions.Clear();
            Physics2D.Clear();
            Input.Clear();
            SceneManager.Clear();
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            Random.InitState(1);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                behaviours.Add(behaviour);
            }
        }

        internal static void Report(Exception exception)
        {
            Exceptions.Add(exception);
            Debug.LogException(exception);
        }

        /// <summary>
        /// Brings each behaviour of the object (and its children) in line with its state: Awake once
        /// the object is active in the scene, OnEnable / OnDisable as it turns on and off.
        /// </summary>
        internal static void Refresh(GameObject go, bool recursive = true)
        {
            foreach (Component component in go.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null || behaviour.destroyed)
                {
                    continue;
                }
                if (go.InScene && go.activeInHierarchy)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        behaviour.SendMessageIfExists("Awake");
                    }
                    if (behaviour.enabled && !behaviour.live && go.activeInHierarchy && !behaviour.destroyed)
                    {
                        behaviour.live = true;
                        behaviour.SendMessageIfExists("OnEnable");
                    }
                    else if (!behaviour.enabled && behaviour.live)
                    {
                        behaviour.live = false;
                        behaviour.SendMessageIfExists("OnDisable");
                    }
                }
                else
                {
                    if (behaviour.live)
                    {
                        behaviour.live = false;
                        behaviour.SendMessageIfExists("OnDisable");
                    }
                    StopCoroutines(behaviour);
                }
            }
            if (recursive)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Refresh(child.gameObject);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                List<MonoBehaviour> all = new List<MonoBehaviour>(go.GetComponentsInChildren<MonoBehaviour>(true));
                foreach (MonoBehaviour behaviour in all)
                {
                    if (behaviour.live)
                    {
                        behaviour.live = false;
                        behaviour.SendMessageIfExists("OnDisable");
                    }
                }
                foreach (MonoBehaviour behaviour in all)
                {
                    if (behaviour.awoken)
                    {
                        behaviour.SendMessageIfExists("OnDestroy");
                    }
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                MarkDestroyed(go);
            }
            else if (component != null)
            {
                // A Transform passed here is marked destroyed and removed like any other
                // component. Unity refuses to destroy a Transform and logs an error instead.
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.live)
                {
                    behaviour.live = false;
                    behaviour.SendMessageIfExists("OnDisable");
                }
                if (behaviour != null && behaviour.awoken)
                {
                    behaviour.SendMessageIfExists("OnDestroy");
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                behaviours.Remove(behaviour);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviours.Remove(behaviour);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in Objects)
            {
                if (go.transform.parent == null && !go.keptAcrossScenes)
                {
                    DestroyNow(go);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, due = Time.time + time, repeatRate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            invokes.RemoveAll(entry => entry.owner == owner && entry.methodName == methodName);
        }

        internal static void StartCoroutine(Coroutine coroutine)
        {
            coroutines.Add(coroutine);
            Advance(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.owner == owner)
                {
                    coroutine.done = true;
                }
            }
        }

        private static void CallLive(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live && behaviour.started && !behaviour.destroyed)
                {
                    behaviour.SendMessageIfExists(message);
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry))
                {
                    continue;
                }
                if (entry.owner.destroyed)
                {
                    invokes.Remove(entry);
                    continue;
                }
                if (Time.time >= entry.due)
                {
                    if (entry.repeatRate < 0f)
                    {
                        invokes.Remove(entry);
                    }
                    else
                    {
                        entry.due += Math.Max(entry.repeatRate, 0.001f);
                    }
                    entry.owner.SendMessageIfExists(entry.methodName);
                }
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done || coroutine.owner.destroyed)
                {
                    coroutine.done = true;
                    coroutines.Remove(coroutine);
                    continue;
                }
                bool ready;
                if (coroutine.waitingFor != null)
                {
                    ready = coroutine.waitingFor.done;
                }
                else if (coroutine.waitUntil >= 0f)
                {
                    ready = Time.time >= coroutine.waitUntil;
                }
                else if (coroutine.waitUntilRealtime >= 0f)
                {
                    ready = Time.unscaledTime >= coroutine.waitUntilRealtime;
                }
                else
                {
                    ready = Time.frameCount >= coroutine.waitFrame;
                }
                if (ready)
                {
                    Advance(coroutine);
                }
            }
        }

        private static void Advance(Coroutine coroutine)
        {
            coroutine.waitingFor = null;
            coroutine.waitUntil = -1f;
            coroutine.waitUntilRealtime = -1f;
            coroutine.waitFrame = Time.frameCount + 1;
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Report(e);
                return;
            }
            // Any yielded value not handled below, null included, resumes on the next frame. Unity
            // gives further yield types, such as WaitForEndOfFrame and WaitForFixedUpdate, their
            // own timing.
            object current = coroutine.routine.Current;
            if (current is WaitForSeconds)
            {
                coroutine.waitUntil = Time.time + ((WaitForSeconds)current).seconds;
            }
            else if (current is WaitForSecondsRealtime)
            {
                coroutine.waitUntilRealtime = Time.unscaledTime + ((WaitForSecondsRealtime)current).seconds;
            }
            else if (current is Coroutine)
            {
                coroutine.waitingFor = (Coroutine)current;
            }
            else if (current is IEnumerator)
            {
                coroutine.waitingFor = coroutine.owner.StartCoroutine((IEnumerator)current);
            }
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
            {
                if (Time.time >= pending.Value)
                {
                    pendingDestroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
        }
    }
}
