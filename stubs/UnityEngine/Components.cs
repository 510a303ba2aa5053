// Stand-in for the UnityEngine game engine API (not available here): GameObject, Component, Transform
// (a 2D hierarchy where children follow their parent's position and scale), Behaviour and
// MonoBehaviour. The lifecycle calls themselves are made by EngineLoop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal bool activeSelfValue = true;
        internal readonly List<Component> components = new List<Component>();
        readonly Transform transformComponent;

        /// <summary>A new object is active, at root, with a Transform.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transformComponent = new Transform();
            transformComponent.owner = this;
            components.Add(transformComponent);
            EngineLoop.Register(this);
            EngineLoop.Register(transformComponent);
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transformComponent.parentTransform;
                return activeSelfValue && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            activeSelfValue = value;
            if (before != activeInHierarchy)
            {
                EngineLoop.HierarchyChanged(this);
            }
        }

        /// <summary>The first component that is a T (its own type or a subclass).</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(Transform))
            {
                throw new InvalidOperationException("A GameObject has its Transform already.");
            }
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.owner = this;
            components.Add(component);
            EngineLoop.Register(component);
            component.OnAdded();
            if (component is MonoBehaviour behaviour)
            {
                EngineLoop.Refresh(behaviour);
            }
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        // Engine hooks: right after AddComponent; on a copy made by Instantiate (before and after its
        // references are remapped); when the object leaves the active hierarchy.
        internal virtual void OnAdded()
        {
        }

        internal virtual void ResetForClone()
        {
        }

        internal virtual void AfterClone()
        {
        }

        internal virtual void OnDeactivated()
        {
        }
    }

    /// <summary>
    /// Position, scale and Euler angles. World position = parent's world position + parent's world
    /// scale * localPosition; the parents' rotation is ignored (rotation and localRotation are the
    /// same).
    /// </summary>
    public class Transform : Component
    {
        Vector3 localPositionValue;
        Vector3 localScaleValue = Vector3.one;
        Vector3 localEuler;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    return localPositionValue;
                }
                return parentTransform.position + Scale(parentTransform.lossyScale, localPositionValue);
            }
            set
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    localPositionValue = value;
                }
                else
                {
                    localPositionValue = Unscale(value - parentTransform.position, parentTransform.lossyScale);
                }
            }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (ReferenceEquals(parentTransform, null))
                {
                    return localScaleValue;
                }
                return Scale(parentTransform.lossyScale, localScaleValue);
            }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEuler); }
            set { localEuler = value.euler; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return Quaternion.NormalizeAngles(localEuler); }
            set { localEuler = value; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Adds the angles straight onto the stored Euler angles. Unity instead composes a new
            // rotation, which ends at other angles when more than one axis turns in the same call.
            localEuler = localEuler + new Vector3(xAngle, yAngle, zAngle);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            // relativeTo is ignored here, so this always acts like the three-float Rotate. In
            // Unity, Space.World turns the object about the world axes rather than its own.
            Rotate(xAngle, yAngle, zAngle);
        }

        /// <summary>Setting it keeps the world position and the world scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (ReferenceEquals(value, parentTransform))
                {
                    return;
                }
                Vector3 worldPosition = position;
                Vector3 worldScale = lossyScale;
                bool wasActive = gameObject.activeInHierarchy;
                Attach(value);
                position = worldPosition;
                localScaleValue = ReferenceEquals(value, null) ? worldScale : Unscale(worldScale, value.lossyScale);
                if (wasActive != gameObject.activeInHierarchy)
                {
                    EngineLoop.HierarchyChanged(gameObject);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal void Attach(Transform newParent)
        {
            if (!ReferenceEquals(parentTransform, null))
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (!ReferenceEquals(newParent, null))
            {
                newParent.children.Add(this);
            }
        }

        internal void CopyLocal(Transform from)
        {
            localPositionValue = from.localPositionValue;
            localScaleValue = from.localScaleValue;
            localEuler = from.localEuler;
        }

        static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        // Inverse of Scale; an axis of zero scale gives 0.
        static Vector3 Unscale(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                OnEnabledChanged();
            }
        }

        internal virtual void OnEnabledChanged()
        {
        }
    }

    /// <summary>
    /// Script base. Awake, OnEnable, OnDisable, Start, Update and OnPostRender (private ones too)
    /// are found by name and called by EngineLoop.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;
        internal bool dying;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override void OnEnabledChanged()
        {
            EngineLoop.Refresh(this);
        }

        internal override void ResetForClone()
        {
            awoken = false;
            started = false;
            onEnableCalled = false;
            dying = false;
        }
    }
}
