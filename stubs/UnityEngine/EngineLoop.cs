// Stand-in for the UnityEngine game engine API (not available here): EngineLoop, the frame loop the
// engine's player would run (an addition for the player and the tests): it keeps every live object,
// makes the MonoBehaviour lifecycle calls, renders the cameras and carries out Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();
        static long frameCount;

        /// <summary>The render texture of the camera being rendered (GL draws there).</summary>
        internal static RenderTexture cameraTarget;

        /// <summary>
        /// One frame: time, Start then Update, camera rendering (OnPostRender), input bookkeeping,
        /// then the pending Destroy calls.
        /// </summary>
        public static void Step()
        {
            frameCount++;
            // Time moves forward by exactly 1/60 s per Step, however much real time passes. Unity
            // takes Time.time and Time.deltaTime from the real frame timing.
            Time.time = (float)(frameCount / 60.0);
            Time.deltaTime = FrameTime;

            Component[] snapshot = components.ToArray();
            foreach (Component c in snapshot)
            {
                if (c is MonoBehaviour mb && !mb.destroyed && !mb.started && mb.onEnableCalled)
                {
                    mb.started = true;
                    Call(mb, Messages.Of(mb).Start);
                }
            }
            foreach (Component c in snapshot)
            {
                if (c is MonoBehaviour mb && !mb.destroyed && mb.started && mb.onEnableCalled)
                {
                    Call(mb, Messages.Of(mb).Update);
                }
            }

            foreach (Component c in snapshot)
            {
                if (c is Camera camera && !camera.destroyed && camera.enabled && camera.gameObject.activeInHierarchy)
                {
                    Render(camera);
                }
            }

            Input.EndFrame();

            for (int i = timedDestroy.Count - 1; i >= 0; i--)
            {
                if (Time.time + 1e-4f >= timedDestroy[i].Value)
                {
                    Object.Destroy(timedDestroy[i].Key);
                    timedDestroy.RemoveAt(i);
                }
            }
            while (pendingDestroy.Count > 0)
            {
                Object[] due = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in due)
                {
                    DestroyNow(o);
                }
            }
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        /// <summary>
        /// Destroys every object at once (OnDisable is called), sets the time back to 0 and releases
        /// the input.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && ReferenceEquals(go.transform.parentTransform, null))
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            frameCount = 0;
            Time.time = 0f;
            Time.deltaTime = FrameTime;
            Input.Release();
            RenderTexture.active = null;
            cameraTarget = null;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component c)
        {
            components.Add(c);
        }

        /// <summary>Live components in creation order (for Camera.main and Physics2D).</summary>
        internal static List<Component> Components
        {
            get { return components; }
        }

        internal static void DestroyAfter(Object obj, float seconds)
        {
            timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
        }

        /// <summary>
        /// Brings a behaviour in line with its object: Awake when it is first active in hierarchy,
        /// then OnEnable / OnDisable as it becomes enabled-and-active or not.
        /// </summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed)
            {
                return;
            }
            GameObject go = mb.gameObject;
            if (!mb.awoken)
            {
                if (mb.dying || !go.activeInHierarchy)
                {
                    return;
                }
                mb.awoken = true;
                Call(mb, Messages.Of(mb).Awake);
                if (mb.destroyed)
                {
                    return;
                }
            }
            bool wanted = !mb.dying && mb.enabled && go.activeInHierarchy;
            if (wanted == mb.onEnableCalled)
            {
                return;
            }
            mb.onEnableCalled = wanted;
            Call(mb, wanted ? Messages.Of(mb).OnEnable : Messages.Of(mb).OnDisable);
        }

        /// <summary>The object went into or out of the active hierarchy: its subtree follows.</summary>
        internal static void HierarchyChanged(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Refresh(mb);
                }
                else if (!active)
                {
                    c.OnDeactivated();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelfValue)
                {
                    HierarchyChanged(child.gameObject);
                }
            }
        }

        static void Render(Camera camera)
        {
            cameraTarget = camera.targetTexture;
            try
            {
                foreach (Component c in camera.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.onEnableCalled)
                    {
                        Call(mb, Messages.Of(mb).OnPostRender);
                    }
                }
            }
            finally
            {
                cameraTarget = null;
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject node in tree)
                {
                    foreach (Component c in node.components.ToArray())
                    {
                        Disable(c);
                    }
                }
                go.transform.Attach(null);
                foreach (GameObject node in tree)
                {
                    foreach (Component c in node.components)
                    {
                        c.destroyed = true;
                    }
                    node.destroyed = true;
                }
            }
            else if (obj is Component component)
            {
                Disable(component);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.dying = true;
                Refresh(mb);
            }
            else
            {
                c.OnDeactivated();
            }
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, tree);
            }
        }

        static void Call(MonoBehaviour mb, MethodInfo method)
        {
            if (method != null)
            {
                // An exception thrown by a script passes unwrapped out of Call and out of Step,
                // and the rest of the frame is skipped. Unity logs such an exception and carries
                // on with the other scripts.
                method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        /// <summary>The lifecycle methods a script type declares (or inherits), looked up once.</summary>
        sealed class Messages
        {
            static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

            /// <summary>
            /// Only these six messages are ever called here. Unity also sends others, such as
            /// FixedUpdate, LateUpdate and OnDestroy.
            /// </summary>
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo OnDisable;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo OnPostRender;

            public static Messages Of(MonoBehaviour mb)
            {
                Type type = mb.GetType();
                if (!cache.TryGetValue(type, out Messages m))
                {
                    m = new Messages
                    {
                        Awake = Find(type, "Awake"),
                        OnEnable = Find(type, "OnEnable"),
                        OnDisable = Find(type, "OnDisable"),
                        Start = Find(type, "Start"),
                        Update = Find(type, "Update"),
                        OnPostRender = Find(type, "OnPostRender"),
                    };
                    cache[type] = m;
                }
                return m;
            }

            static MethodInfo Find(Type type, string name)
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo method = t.GetMethod(name,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                    if (method != null && !method.IsAbstract && !method.ContainsGenericParameters)
                    {
                        return method;
                    }
                }
                return null;
            }
        }
    }
}
