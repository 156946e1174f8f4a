// Not part of Unity's API: how the stand-in copies a GameObject hierarchy for Instantiate, the way Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        public static Object Clone(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = CreateCopies(source, null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            EngineLoop.Refresh(root);
            return map[original];
        }

        /// <summary>
        /// Gives null lists, arrays, strings and events of serialized fields an empty value, as
        /// Unity's serializer does for a new component.
        /// </summary>
        public static void FillSerializedDefaults(Component component)
        {
            foreach (FieldInfo field in SerializedFields(component.GetType()))
            {
                if (field.GetValue(component) != null)
                {
                    continue;
                }
                Type type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(component, string.Empty);
                }
                else if (type.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (typeof(UnityEvent).IsAssignableFrom(type) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
        }

        private static GameObject CreateCopies(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.AttachQuietly(parent);
            }
            foreach (Component component in source.components)
            {
                if (!(component is Transform) && !component.destroyed)
                {
                    Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.Attach(clone);
                    map[component] = clone;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CreateCopies(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || field.Name.StartsWith("<"))
                    {
                        continue;
                    }
                    if (engineType || field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializedFields(source.GetType()))
            {
                object value = CopyValue(field.GetValue(source), map);
                if (value != Skip)
                {
                    field.SetValue(target, value);
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }
            Type type = value.GetType();
            // Every struct is copied whole here, whether or not it is marked serializable. Unity's
            // serializer copies a custom struct only when it is [Serializable], so any other
            // struct field keeps its default in the clone.
            if (type.IsValueType || value is string)
            {
                return value;
            }
            UnityEvent unityEvent = value as UnityEvent;
            if (unityEvent != null)
            {
                UnityEvent copy = (UnityEvent)Activator.CreateInstance(type);
                // Every listener is carried over, and one aimed at an object inside the copied
                // hierarchy is re-aimed at that object's copy. In Unity, only persistent listeners
                // set up in the Inspector survive Instantiate; listeners added through AddListener
                // are not copied.
                foreach (UnityAction listener in unityEvent.Listeners)
                {
                    Object target = listener.Target as Object;
                    Object mapped;
                    if (!ReferenceEquals(target, null) && map.TryGetValue(target, out mapped))
                    {
                        copy.Listeners.Add((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), mapped, listener.Method));
                    }
                    else
                    {
                        copy.Listeners.Add(listener);
                    }
                }
                return copy;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return Skip;
        }
    }
}
