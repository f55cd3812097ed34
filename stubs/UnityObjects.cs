// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform) and its player loop (StandInEngine), which the host drives.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string mName = "";
        internal bool mIsDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        static bool isNull(Object o)
        {
            return ReferenceEquals(o, null) || o.mIsDestroyed;
        }

        public static implicit operator bool(Object o) { return !isNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (isNull(a) || isNull(b))
            {
                return isNull(a) && isNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Destruction happens at once here, with OnDestroy called inside this call, whereas
        /// Unity's Object.Destroy delays the actual destruction until after the current Update
        /// loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (isNull(obj))
            {
                return;
            }
            if (obj is GameObject)
            {
                ((GameObject)obj).destroyHierarchy();
            }
            else if (obj is Transform)
            {
                //Like Unity, a Transform only goes with its GameObject
                return;
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                c.mGameObject.mComponents.Remove(c);
                c.destroyNotify();
            }
            else
            {
                obj.mIsDestroyed = true;
            }
        }

        //Objects are kept through a scene load when their root object is marked
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = (target is Component) ? ((Component)target).mGameObject : target as GameObject;
            if (!isNull(g))
            {
                g.mDontDestroyOnLoad = true;
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in StandInEngine.mComponents)
            {
                if (c is T && c.mGameObject.activeInHierarchy)
                {
                    found.Add(c as T);
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return (found.Length > 0) ? found[0] : null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mDontDestroyOnLoad;
        RectTransform mTransform;

        public GameObject(string name)
        {
            this.name = name;
            StandInEngine.mGameObjects.Add(this);
            // Every GameObject gets a RectTransform in this stub, while in Unity a GameObject made
            // with new GameObject gets a plain Transform.
            mTransform = new RectTransform();
            addComponent(mTransform);
        }

        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!mActiveSelf || mIsDestroyed)
                {
                    return false;
                }
                return mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// No OnEnable or OnDisable message is ever sent here, unlike Unity, where SetActive calls
        /// OnDisable on deactivation and OnEnable on activation.
        /// </summary>
        public void SetActive(bool value)
        {
            mActiveSelf = value;
            if (value)
            {
                StandInEngine.awakeHierarchy(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            addComponent(c);
            return c;
        }

        void addComponent(Component c)
        {
            c.mGameObject = this;
            mComponents.Add(c);
            StandInEngine.mComponents.Add(c);
            StandInEngine.awakeIfReady(c);
        }

        //A plain name matches any active object; "a/b" starts from a root object named a
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/', 2);
            foreach (GameObject g in StandInEngine.mGameObjects)
            {
                if (g.name != parts[0] || !g.activeInHierarchy)
                {
                    continue;
                }
                if (parts.Length == 1)
                {
                    return g;
                }
                if (g.mTransform.mParent == null)
                {
                    Transform t = g.mTransform.Find(parts[1]);
                    if (t != null && t.mGameObject.activeInHierarchy)
                    {
                        return t.mGameObject;
                    }
                }
            }
            return null;
        }

        internal void destroyHierarchy()
        {
            mIsDestroyed = true;
            foreach (Component c in mComponents.ToArray())
            {
                c.destroyNotify();
            }
            foreach (Transform child in mTransform.mChildren.ToArray())
            {
                child.mGameObject.destroyHierarchy();
            }
            if (mTransform.mParent != null)
            {
                mTransform.mParent.mChildren.Remove(mTransform);
            }
            StandInEngine.mGameObjects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mHasAwoken;
        internal bool mHasStarted;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

        internal void destroyNotify()
        {
            if (mIsDestroyed)
            {
                return;
            }
            StandInEngine.mComponents.Remove(this);
            //Like Unity, OnDestroy only for what has been awoken
            if (mHasAwoken)
            {
                StandInEngine.callMessage(this, "OnDestroy");
            }
            mIsDestroyed = true;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it sends no OnEnable or OnDisable as Unity does, and
        /// it only gates Start and Update in runFrame.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position here is just the sum of local positions up the parent chain, while
            // Unity's also applies each parent's rotation and scale; localScale plays no part.
            get { return (mParent == null) ? localPosition : mParent.position + localPosition; }
            set { localPosition = (mParent == null) ? value : value - mParent.position; }
        }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        public int childCount { get { return mChildren.Count; } }

        public Transform GetChild(int index) { return mChildren[index]; }

        //Like Unity, the object keeps its world position
        public void SetParent(Transform parentIn)
        {
            Vector3 worldPosition = position;
            if (mParent != null)
            {
                mParent.mChildren.Remove(this);
            }
            mParent = parentIn;
            if (mParent != null)
            {
                mParent.mChildren.Add(this);
            }
            position = worldPosition;
            StandInEngine.awakeHierarchy(mGameObject);
        }

        //Relative path, inactive children included
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in t.mChildren)
                {
                    if (child.name == part)
                    {
                        found = child;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }

    /// <summary>
    /// The player loop, driven by the host: scene loading, Awake/Start/Update/OnDestroy.
    /// </summary>
    public static class StandInEngine
    {
        internal static List<GameObject> mGameObjects = new List<GameObject>();
        internal static List<Component> mComponents = new List<Component>();
        static bool mIsLoadingScene;
        static Dictionary<(Type, string), MethodInfo> mMessageCache = new Dictionary<(Type, string), MethodInfo>();

        public static void beginSceneLoad()
        {
            mIsLoadingScene = true;
        }

        public static void endSceneLoad()
        {
            mIsLoadingScene = false;
            foreach (Component c in mComponents.ToArray())
            {
                awakeIfReady(c);
            }
        }

        public static void runFrame()
        {
            string sceneName = SceneManager.mPendingSceneName;
            if (sceneName != null)
            {
                SceneManager.mPendingSceneName = null;
                foreach (GameObject g in mGameObjects.ToArray())
                {
                    if (g.transform.parent == null && !g.mDontDestroyOnLoad)
                    {
                        Object.Destroy(g);
                    }
                }
                beginSceneLoad();
                SceneManager.sceneBuilder?.Invoke(sceneName);
                endSceneLoad();
            }

            foreach (Component c in mComponents.ToArray())
            {
                if (c.mHasAwoken && !c.mHasStarted && isRunning(c))
                {
                    c.mHasStarted = true;
                    callMessage(c, "Start");
                }
            }
            foreach (Component c in mComponents.ToArray())
            {
                if (c.mHasStarted && isRunning(c))
                {
                    callMessage(c, "Update");
                }
            }
        }

        public static GameObject[] allGameObjects()
        {
            return mGameObjects.ToArray();
        }

        static bool isRunning(Component c)
        {
            return c is MonoBehaviour && !c.mIsDestroyed && ((Behaviour)c).enabled && c.mGameObject.activeInHierarchy;
        }

        internal static void awakeIfReady(Component c)
        {
            if (mIsLoadingScene || c.mHasAwoken || c.mIsDestroyed || !c.mGameObject.activeInHierarchy)
            {
                return;
            }
            c.mHasAwoken = true;
            callMessage(c, "Awake");
        }

        internal static void awakeHierarchy(GameObject g)
        {
            if (mIsLoadingScene || !g.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in g.mComponents.ToArray())
            {
                awakeIfReady(c);
            }
            foreach (Transform child in g.transform.mChildren.ToArray())
            {
                awakeHierarchy(child.mGameObject);
            }
        }

        //Like Unity: found on the object's own type walking up to MonoBehaviour, any access, no parameters
        internal static void callMessage(Component c, string methodName)
        {
            if (!(c is MonoBehaviour))
            {
                return;
            }
            Type type = c.GetType();
            MethodInfo method;
            if (!mMessageCache.TryGetValue((type, methodName), out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                mMessageCache[(type, methodName)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                // The exception is rethrown to the host with its original stack, ending the frame,
                // whereas Unity logs an exception from Awake, Start or Update and keeps running
                // other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
