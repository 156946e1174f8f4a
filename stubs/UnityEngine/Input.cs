// Stand-in for Unity's Input and Camera: the start feeds in clicks, taps and keys; each takes effect in the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        private static readonly List<KeyCode> queuedKeys = new List<KeyCode>();
        private static readonly List<KeyCode> keysThisFrame = new List<KeyCode>();
        private static readonly List<GameObject> queuedClicks = new List<GameObject>();
        private static readonly List<Vector3> queuedTaps = new List<Vector3>();
        private static bool mouseUpThisFrame;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysThisFrame.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUpThisFrame;
        }

        /// <summary>
        /// Not Unity: a click on the active object of that name (false when there is none). Its
        /// enabled MonoBehaviours get OnClick, as NGUI sends it; an object with a collider also gets
        /// OnMouseUp.
        /// </summary>
        public static bool Click(string objectName)
        {
            GameObject target = null;
            foreach (GameObject go in EngineLoop.Objects)
            {
                if (go.name == objectName && go.activeInHierarchy)
                {
                    target = go;
                }
            }
            if (target != null)
            {
                queuedClicks.Add(target);
            }
            return target != null;
        }

        /// <summary>
        /// Not Unity: a touch released at a point of the world: the mouse button is up for one frame
        /// there, and the topmost collider under it gets OnMouseUp.
        /// </summary>
        public static void Tap(Vector3 worldPoint)
        {
            queuedTaps.Add(worldPoint);
        }

        /// <summary>
        /// Not Unity: a key pressed and released.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            queuedKeys.Add(key);
        }

        internal static void BeginFrame()
        {
            keysThisFrame.Clear();
            keysThisFrame.AddRange(queuedKeys);
            queuedKeys.Clear();
            mouseUpThisFrame = false;
            List<GameObject> clicks = new List<GameObject>(queuedClicks);
            queuedClicks.Clear();
            foreach (GameObject go in clicks)
            {
                if (go.activeInHierarchy)
                {
                    foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                    {
                        if (behaviour.enabled)
                        {
                            behaviour.SendMessageIfExists("OnClick");
                        }
                    }
                    if (go.GetComponent<Collider2D>())
                    {
                        SendMouseUp(go);
                    }
                }
            }
            if (queuedTaps.Count > 0)
            {
                mousePosition = queuedTaps[0];
                queuedTaps.RemoveAt(0);
                mouseUpThisFrame = true;
                Collider2D hit = Physics2D.OverlapPoint(mousePosition);
                if (hit)
                {
                    SendMouseUp(hit.gameObject);
                }
            }
        }

        internal static void Clear()
        {
            queuedKeys.Clear();
            keysThisFrame.Clear();
            queuedClicks.Clear();
            queuedTaps.Clear();
            mouseUpThisFrame = false;
        }

        private static void SendMouseUp(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
            {
                if (behaviour.enabled)
                {
                    behaviour.SendMessageIfExists("OnMouseUp");
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        /// <summary>
        /// The stand-in's screen is the world plane, so a screen point is the world point.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
