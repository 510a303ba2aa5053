// Stand-in for the UnityEngine game engine API (not available here): Object, the base of every engine
// object: its name, the comparison that makes a destroyed object equal to null, Instantiate (a deep
// copy of a GameObject tree with its references remapped), Destroy and DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        // Set by Destroy (carried out at the end of the frame) and once really destroyed.
        internal bool destroyPending;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool IsAlive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object x, Object y)
        {
            bool xAlive = IsAlive(x);
            bool yAlive = IsAlive(y);
            if (!xAlive || !yAlive)
            {
                return xAlive == yAlive;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return IsAlive(o);
        }

        public override bool Equals(object other)
        {
            if (other is Object o)
            {
                return this == o;
            }
            return other == null && !IsAlive(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies a GameObject with its children and components (or a component's whole GameObject,
        /// returning the copy's counterpart). The copy is placed at root, active, with the given
        /// position and rotation, named with "(Clone)"; its scripts wake at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component component)
            {
                source = component.gameObject;
            }
            if (ReferenceEquals(source, null))
            {
                T copy = (T)original.MemberwiseClone();
                copy.destroyPending = false;
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Cloner.CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            // Nothing woke while the copy was built inactive; now it wakes in hierarchy order. The
            // copy is active even if the original itself was not (the contract's rule).
            clone.SetActive(true);
            return (T)map[original];
        }

        /// <summary>
        /// Destroys a GameObject (with its children), a component or an asset at the end of the
        /// current frame. Null and already destroyed objects are ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj) || obj.destroyPending)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogWarning("Destroying the transform component is not allowed.");
                return;
            }
            obj.destroyPending = true;
            EngineLoop.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.destroyPending = false;
            copy.destroyed = false;
            return copy;
        }
    }

    /// <summary>
    /// Deep copy of a GameObject tree. Each component is copied field by field; then every field that
    /// holds an engine object (or an array of them) from inside the original tree is pointed at the
    /// copy's counterpart. Arrays are copied, not shared, as the engine's serialization does.
    /// </summary>
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            List<GameObject> originals = new List<GameObject>();
            GameObject root = CloneObjects(source, null, map, originals);

            List<Component> copies = new List<Component>();
            foreach (GameObject from in originals)
            {
                GameObject to = (GameObject)map[from];
                foreach (Component c in from.components.ToArray())
                {
                    if (c is Transform || !Object.IsAlive(c))
                    {
                        continue;
                    }
                    Component copy = (Component)c.ShallowCopy();
                    copy.ResetForClone();
                    to.components.Add(copy);
                    map[c] = copy;
                    copies.Add(copy);
                }
            }
            foreach (Component copy in copies)
            {
                Remap(copy, map);
                copy.AfterClone();
                EngineLoop.Register(copy);
            }
            return root;
        }

        static GameObject CloneObjects(GameObject from, Transform parent, Dictionary<Object, Object> map, List<GameObject> originals)
        {
            GameObject to = new GameObject(from.name);
            if (parent == null)
            {
                // Built inactive so that nothing wakes before the copy is complete.
                to.activeSelfValue = false;
            }
            else
            {
                to.activeSelfValue = from.activeSelfValue;
                to.transform.Attach(parent);
            }
            to.transform.CopyLocal(from.transform);
            map[from] = to;
            map[from.transform] = to.transform;
            originals.Add(from);
            foreach (Transform child in from.transform.children.ToArray())
            {
                CloneObjects(child.gameObject, to.transform, map, originals);
            }
            return to;
        }

        static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(copy.GetType()))
            {
                object value = field.GetValue(copy);
                if (value is Object o)
                {
                    if (map.TryGetValue(o, out Object counterpart))
                    {
                        field.SetValue(copy, counterpart);
                    }
                }
                else if (value is Array array)
                {
                    Array copied = (Array)array.Clone();
                    if (array.Rank == 1 && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        for (int i = 0; i < copied.Length; i++)
                        {
                            if (copied.GetValue(i) is Object element && map.TryGetValue(element, out Object counterpart))
                            {
                                copied.SetValue(counterpart, i);
                            }
                        }
                    }
                    field.SetValue(copy, copied);
                }
            }
        }

        // Every instance field, private and inherited ones included.
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }
    }
}
