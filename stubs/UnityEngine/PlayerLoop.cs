// Stand-in for Unity (UnityEngine): the player loop. The life cycle messages, coroutines, deferred
// destruction, the serializer's empty instances and the trigger checks of a Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        private static readonly List<Behaviour> s_PendingAwake = new List<Behaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<Object> s_ToDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int s_BuildDepth;

        internal static IEnumerable<GameObject> GameObjects
        {
            get { return s_GameObjects.Where(gameObject => !gameObject.m_Destroyed).ToList(); }
        }

        internal static void Register(GameObject i_GameObject)
        {
            s_GameObjects.Add(i_GameObject);
        }

        internal static void OnComponentAdded(Component i_Component)
        {
            if (i_Component is Behaviour behaviour)
            {
                s_Behaviours.Add(behaviour);
                if (s_BuildDepth > 0)
                {
                    s_PendingAwake.Add(behaviour);
                }
                else if (behaviour.gameObject.activeInHierarchy)
                {
                    awakeAndEnable(behaviour);
                }
            }
        }

        /// <summary>Runs the Awake and OnEnable that waited while a scene was built, in creation order.</summary>
        internal static void EndBuild()
        {
            if (--s_BuildDepth > 0)
            {
                return;
            }

            List<Behaviour> pending = s_PendingAwake.ToList();
            s_PendingAwake.Clear();
            foreach (Behaviour behaviour in pending)
            {
                if (!behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    awakeAndEnable(behaviour);
                }
            }
        }

        private static void awakeAndEnable(Behaviour i_Behaviour)
        {
            if (!i_Behaviour.m_Awoken)
            {
                i_Behaviour.m_Awoken = true;
                SendMessage(i_Behaviour, "Awake");
            }

            if (i_Behaviour.enabled && !i_Behaviour.m_OnEnableCalled && i_Behaviour.gameObject.activeInHierarchy && !i_Behaviour.m_Destroyed)
            {
                i_Behaviour.m_OnEnableCalled = true;
                SendMessage(i_Behaviour, "OnEnable");
            }
        }

        private static void disable(Behaviour i_Behaviour)
        {
            if (i_Behaviour.m_OnEnableCalled)
            {
                i_Behaviour.m_OnEnableCalled = false;
                SendMessage(i_Behaviour, "OnDisable");
            }
        }

        internal static void Activate(GameObject i_GameObject)
        {
            if (s_BuildDepth > 0 || !i_GameObject.activeInHierarchy)
            {
                return;
            }

            foreach (Behaviour behaviour in i_GameObject.m_Components.OfType<Behaviour>().ToList())
            {
                if (!i_GameObject.activeInHierarchy)
                {
                    return;
                }

                awakeAndEnable(behaviour);
            }

            foreach (Transform child in i_GameObject.transform.m_Children.ToList())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject i_GameObject)
        {
            foreach (Behaviour behaviour in i_GameObject.m_Components.OfType<Behaviour>().ToList())
            {
                disable(behaviour);
            }

            foreach (Transform child in i_GameObject.transform.m_Children.ToList())
            {
                Deactivate(child.gameObject);
            }

            s_Coroutines.RemoveAll(coroutine => !coroutine.m_Owner.gameObject.activeInHierarchy);
        }

        internal static void OnEnabledChanged(Behaviour i_Behaviour)
        {
            if (s_BuildDepth > 0 || !i_Behaviour.gameObject.activeInHierarchy || !i_Behaviour.m_Awoken)
            {
                return;
            }

            if (i_Behaviour.enabled)
            {
                awakeAndEnable(i_Behaviour);
            }
            else
            {
                disable(i_Behaviour);
            }
        }

        /// <summary>Calls a message by name, private ones and those of base classes too.</summary>
        internal static object SendMessage(Behaviour i_Behaviour, string i_Message, params object[] i_Args)
        {
            MethodInfo method = findMessage(i_Behaviour.GetType(), i_Message, i_Args.Length);
            if (method == null)
            {
                return null;
            }

            try
            {
                return method.Invoke(i_Behaviour, i_Args);
            }
            catch (TargetInvocationException exception)
            {
                // As in Unity, an exception in a message is logged and the frame goes on.
                Debug.LogException(exception.InnerException);
                return null;
            }
        }

        private static MethodInfo findMessage(Type i_Type, string i_Message, int i_ArgCount)
        {
            if (!s_Messages.TryGetValue((i_Type, i_Message), out MethodInfo found))
            {
                for (Type type = i_Type; found == null && type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                .FirstOrDefault(method => method.Name == i_Message && method.GetParameters().Length == i_ArgCount);
                }

                s_Messages[(i_Type, i_Message)] = found;
            }

            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour i_Owner, IEnumerator i_Routine)
        {
            Coroutine coroutine = new Coroutine(i_Owner, i_Routine);
            if (step(coroutine))
            {
                s_Coroutines.Add(coroutine);
            }

            return coroutine;
        }

        private static bool step(Coroutine i_Coroutine)
        {
            bool more;
            try
            {
                more = i_Coroutine.m_Routine.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                return false;
            }

            // Only WaitForEndOfFrame is told apart. Any other yielded value, WaitForSeconds,
            // WaitForFixedUpdate or a nested Coroutine among them, resumes in the next frame after
            // Update. Unity instead waits out the time, resumes after FixedUpdate or waits for the
            // nested routine to finish.
            i_Coroutine.m_AtEndOfFrame = more && i_Coroutine.m_Routine.Current is WaitForEndOfFrame;
            return more;
        }

        private static void runCoroutines(bool i_AtEndOfFrame)
        {
            foreach (Coroutine coroutine in s_Coroutines.ToList())
            {
                if (coroutine.m_AtEndOfFrame == i_AtEndOfFrame && s_Coroutines.Contains(coroutine))
                {
                    if (coroutine.m_Owner.m_Destroyed || !step(coroutine))
                    {
                        s_Coroutines.Remove(coroutine);
                    }
                }
            }
        }

        internal static void Destroy(Object i_Object)
        {
            if (i_Object != null && !s_ToDestroy.Contains(i_Object))
            {
                s_ToDestroy.Add(i_Object);
            }
        }

        /// <summary>Destroys an object now: OnDisable and OnDestroy, children first, then it equals null.</summary>
        internal static void DestroyImmediate(Object i_Object)
        {
            if (i_Object == null)
            {
                return;
            }

            if (i_Object is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.m_Children.ToList())
                {
                    DestroyImmediate(child.gameObject);
                }

                foreach (Component component in gameObject.m_Components.Skip(1).ToList())
                {
                    DestroyImmediate(component);
                }

                gameObject.transform.SetParent(null, false);
                gameObject.transform.m_Destroyed = true;
                gameObject.m_Destroyed = true;
                s_GameObjects.Remove(gameObject);
            }
            else if (i_Object is Transform transform)
            {
                DestroyImmediate(transform.gameObject);
            }
            else if (i_Object is Component component)
            {
                if (component is Behaviour behaviour)
                {
                    disable(behaviour);
                    if (behaviour.m_Awoken)
                    {
                        SendMessage(behaviour, "OnDestroy");
                    }

                    s_Behaviours.Remove(behaviour);
                    s_Coroutines.RemoveAll(coroutine => coroutine.m_Owner == behaviour);
                }

                component.m_Destroyed = true;
                component.gameObject.m_Components.Remove(component);
            }
            else
            {
                i_Object.m_Destroyed = true;
            }
        }

        private static IEnumerable<Behaviour> running()
        {
            return s_Behaviours.ToList().Where(behaviour => !behaviour.m_Destroyed && behaviour.m_Started && behaviour.isActiveAndEnabled);
        }

        internal static void Frame(float i_DeltaTime)
        {
            SceneManager.ProcessOperations();
            Time.BeginFrame(i_DeltaTime);

            foreach (Behaviour behaviour in s_Behaviours.ToList())
            {
                if (!behaviour.m_Destroyed && !behaviour.m_Started && behaviour.m_Awoken && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_Started = true;
                    if (SendMessage(behaviour, "Start") is IEnumerator routine)
                    {
                        StartCoroutine((MonoBehaviour)behaviour, routine);
                    }
                }
            }

            float frameDelta = Time.deltaTime;
            Time.s_FixedAccumulator += frameDelta;
            // Catching up has no cap, unlike Unity, which limits a frame's time by
            // Time.maximumDeltaTime. A 1 s frame at the default 0.02 s step runs FixedUpdate and
            // Physics.Simulate about 50 times.
            while (Time.s_FixedAccumulator >= Time.fixedDeltaTime)
            {
                Time.s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (Behaviour behaviour in running())
                {
                    SendMessage(behaviour, "FixedUpdate");
                }

                Physics.Simulate(Time.fixedDeltaTime);
            }

            Time.deltaTime = frameDelta;
            Physics.CheckTriggers();

            foreach (Behaviour behaviour in running())
            {
                SendMessage(behaviour, "Update");
            }

            runCoroutines(false);
            foreach (Behaviour behaviour in running())
            {
                SendMessage(behaviour, "LateUpdate");
            }

            runCoroutines(true);
            Input.EndFrame();

            List<Object> toDestroy = s_ToDestroy.ToList();
            s_ToDestroy.Clear();
            toDestroy.ForEach(DestroyImmediate);
        }

        internal static void SendToAll(string i_Message, params object[] i_Args)
        {
            foreach (Behaviour behaviour in s_Behaviours.ToList().Where(behaviour => behaviour.isActiveAndEnabled && behaviour.m_Awoken))
            {
                SendMessage(behaviour, i_Message, i_Args);
            }
        }

        /// <summary>Destroys every object, those kept across loads too, so a test starts from nothing.</summary>
        internal static void Reset()
        {
            s_ToDestroy.Clear();
            s_BuildDepth = 0;
            s_PendingAwake.Clear();
            foreach (GameObject gameObject in s_GameObjects.ToList().Where(gameObject => gameObject.transform.parent == null))
            {
                DestroyImmediate(gameObject);
            }

            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
        }
    }

    /// <summary>
    /// Fills what Unity's serializer fills for an object in a scene: every serialized field left
    /// null whose type is a [Serializable] class, a UnityEvent, a List or an array gets an empty
    /// instance.
    /// </summary>
    internal static class Serializer
    {
        internal static void FillFields(object i_Target)
        {
            for (Type type = i_Target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly;
                    if (serialized && field.GetValue(i_Target) == null)
                    {
                        object value = emptyInstance(field.FieldType);
                        if (value != null)
                        {
                            field.SetValue(i_Target, value);
                        }
                    }
                }
            }
        }

        private static object emptyInstance(Type i_Type)
        {
            if (i_Type.IsArray)
            {
                return Array.CreateInstance(i_Type.GetElementType(), 0);
            }

            bool isList = i_Type.IsGenericType && i_Type.GetGenericTypeDefinition() == typeof(List<>);
            bool isEvent = typeof(Events.UnityEventBase).IsAssignableFrom(i_Type);
            bool isSerializableClass = i_Type.IsClass && !i_Type.IsGenericType && i_Type.IsDefined(typeof(SerializableAttribute), false)
                                       && i_Type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(i_Type);
            if ((isList || isEvent || isSerializableClass) && !i_Type.IsAbstract && i_Type.GetConstructor(Type.EmptyTypes) != null)
            {
                object instance = Activator.CreateInstance(i_Type);
                if (isSerializableClass && !isList)
                {
                    FillFields(instance);
                }

                return instance;
            }

            return null;
        }
    }
}
