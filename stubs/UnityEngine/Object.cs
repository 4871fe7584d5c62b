// Stand-in for Unity (UnityEngine): objects, components and the transform hierarchy.
// Only what the game's scripts, the start and the tests call; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private static bool isNull(Object i_Object)
        {
            return ReferenceEquals(i_Object, null) || i_Object.m_Destroyed;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object i_A, Object i_B)
        {
            bool aNull = isNull(i_A);
            bool bNull = isNull(i_B);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(i_A, i_B);
        }

        public static bool operator !=(Object i_A, Object i_B)
        {
            return !(i_A == i_B);
        }

        public static implicit operator bool(Object i_Object)
        {
            return !isNull(i_Object);
        }

        public override bool Equals(object i_Other)
        {
            return i_Other is Object other ? this == other : i_Other == null && m_Destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Unity's ToString appends the type in parentheses after the name; here only the name
            // is returned.
            return name;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object i_Object)
        {
            PlayerLoop.Destroy(i_Object);
        }

        public static void DontDestroyOnLoad(Object i_Target)
        {
            GameObject gameObject = i_Target is Component component ? component.gameObject : i_Target as GameObject;
            // Unity applies this only to root objects, or components on them, and warns otherwise.
            // Here the root of any given object is moved, taking its whole hierarchy with it.
            gameObject.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyOnLoadScene);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type i_Type)
        {
            return PlayerLoop.GameObjects.Where(gameObject => gameObject.activeInHierarchy)
                             .Select(gameObject => gameObject.GetComponent(i_Type)).FirstOrDefault(component => component != null);
        }

        /// <summary>The components of active objects, enabled ones among behaviours, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return PlayerLoop.GameObjects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.GetComponents<T>())
                             .Where(component => !(component is Behaviour behaviour) || behaviour.enabled).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal SceneManagement.Scene m_Scene;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when setting a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string i_Name = "New Game Object", params Type[] i_Components)
        {
            name = i_Name;
            m_Scene = SceneManagement.SceneManager.SceneBeingBuilt;
            bool isRect = i_Components.Contains(typeof(RectTransform));
            Transform transform = isRect ? new RectTransform() : new Transform();
            transform.m_GameObject = this;
            m_Components.Add(transform);
            PlayerLoop.Register(this);
            foreach (Type type in i_Components.Where(type => type != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void MoveToScene(SceneManagement.Scene i_Scene)
        {
            m_Scene = i_Scene;
        }

        public void SetActive(bool i_Value)
        {
            if (m_ActiveSelf == i_Value)
            {
                return;
            }

            bool wasActive = activeInHierarchy;
            if (!i_Value)
            {
                m_ActiveSelf = false;
                if (wasActive)
                {
                    PlayerLoop.Deactivate(this);
                }
            }
            else
            {
                m_ActiveSelf = true;
                if (activeInHierarchy)
                {
                    PlayerLoop.Activate(this);
                }
            }
        }

        public bool CompareTag(string i_Tag)
        {
            return tag == i_Tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type i_Type)
        {
            Component component = (Component)Activator.CreateInstance(i_Type, true);
            component.m_GameObject = this;
            Serializer.FillFields(component);
            m_Components.Add(component);
            PlayerLoop.OnComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type i_Type)
        {
            return m_Components.FirstOrDefault(component => i_Type.IsInstanceOfType(component) && !component.m_Destroyed);
        }

        public T[] GetComponents<T>()
        {
            return m_Components.Where(component => component is T && !component.m_Destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool i_IncludeInactive = false)
        {
            return GetComponentsInChildren<T>(i_IncludeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool i_IncludeInactive = false)
        {
            List<T> found = new List<T>();
            collect(this, i_IncludeInactive, found);
            return found.ToArray();
        }

        private static void collect<T>(GameObject i_GameObject, bool i_IncludeInactive, List<T> i_Found)
        {
            if (!i_IncludeInactive && !i_GameObject.activeInHierarchy)
            {
                return;
            }

            i_Found.AddRange(i_GameObject.GetComponents<T>());
            foreach (Transform child in i_GameObject.transform.m_Children)
            {
                collect(child.gameObject, i_IncludeInactive, i_Found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                if (current.gameObject.activeInHierarchy)
                {
                    T component = current.gameObject.GetComponent<T>();
                    if (component != null)
                    {
                        return component;
                    }
                }
            }

            return default(T);
        }

        /// <summary>Finds an active object by name, or by a path such as "Canvas/Settings/Button".</summary>
        public static GameObject Find(string i_Name)
        {
            // Leading slashes are trimmed, so "/Settings" matches at any depth, whereas in Unity a
            // leading slash matches only root objects.
            string[] parts = i_Name.Trim('/').Split('/');
            foreach (GameObject gameObject in PlayerLoop.GameObjects)
            {
                if (gameObject.activeInHierarchy && gameObject.name == parts[parts.Length - 1] && matchesPath(gameObject.transform, parts))
                {
                    return gameObject;
                }
            }

            return null;
        }

        private static bool matchesPath(Transform i_Transform, string[] i_Parts)
        {
            for (int i = i_Parts.Length - 1; i >= 0; i--, i_Transform = i_Transform.parent)
            {
                if (i_Transform == null || i_Transform.name != i_Parts[i])
                {
                    return false;
                }
            }

            return true;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type i_Type)
        {
            return m_GameObject.GetComponent(i_Type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool i_IncludeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(i_IncludeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool i_IncludeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(i_IncludeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    PlayerLoop.OnEnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public int GetSiblingIndex()
        {
            // A root object gives 0 here, whereas Unity gives its index among the scene's root
            // objects.
            return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
        }

        public void SetParent(Transform i_Parent, bool i_WorldPositionStays = true)
        {
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }

            m_Parent = i_Parent;
            if (i_Parent != null)
            {
                i_Parent.m_Children.Add(this);
            }

            // Only position and rotation are kept. Unity also adjusts localScale so the world
            // scale stays the same.
            if (i_WorldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
            }

            if (wasActive != gameObject.activeInHierarchy)
            {
                if (wasActive)
                {
                    PlayerLoop.Deactivate(gameObject);
                }
                else
                {
                    PlayerLoop.Activate(gameObject);
                }
            }
        }

        /// <summary>The product of the scales up the hierarchy; rotation is left out.</summary>
        public Vector3 lossyScale
        {
            get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 i_Point)
        {
            return position + rotation * Vector3.Scale(lossyScale, i_Point);
        }

        public Vector3 InverseTransformPoint(Vector3 i_Point)
        {
            Vector3 scale = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (i_Point - position);
            return new Vector3(scale.x == 0 ? 0 : local.x / scale.x, scale.y == 0 ? 0 : local.y / scale.y, scale.z == 0 ? 0 : local.z / scale.z);
        }

        public IEnumerator<Transform> GetEnumerator()
        {
            // The children are copied first, so the loop sees them as they were when it began.
            // Unity's enumerator reads them by index as it goes, so reparenting during a foreach
            // there can skip children.
            return m_Children.ToList().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Rect rect
        {
            // The rect is centred on the origin, which matches Unity only for its default pivot of
            // (0.5, 0.5), since there is no pivot here.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly System.Collections.IEnumerator m_Routine;
        internal bool m_AtEndOfFrame;

        internal Coroutine(MonoBehaviour i_Owner, System.Collections.IEnumerator i_Routine)
        {
            m_Owner = i_Owner;
            m_Routine = i_Routine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
    }
}
