// A stand-in for the game engine, which can't be had here: objects, components and scripts, run by
// the engine's rules (see Host.cs). Only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) ? (object)a == b : !Alive(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here, because a component passed in fails this cast.
            // Unity also accepts a component and clones its whole object.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
                copy.Attach((Component)component.MemberwiseClone());
            return copy;
        }

        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        public static Object FindObjectOfType(Type type) =>
            Host.Active().SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        // The engine's serializer never leaves a style or a texture null; then the script is loaded.
        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            foreach (FieldInfo field in component.GetType().GetFields())
            {
                if (field.GetValue(component) != null)
                    continue;
                if (field.FieldType == typeof(GUIStyle))
                    field.SetValue(component, new GUIStyle { name = field.Name });
                if (field.FieldType == typeof(Texture))
                    field.SetValue(component, new Texture());
            }
            if (component is MonoBehaviour behaviour)
            {
                behaviour.started = false;
                behaviour.Send("Awake");
                behaviour.Send("Main");
            }
            return component;
        }

        public static GameObject Find(string name) => Host.Active().FirstOrDefault(o => o.name == name);

        public static GameObject FindWithTag(string tag) => Host.Active().FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public AudioSource audio => GetComponent<AudioSource>();

        public Camera camera => GetComponent<Camera>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);

        public void StopAllCoroutines() => Host.Stop(this);

        // A message is any method of that name, public or private, taking the given arguments.
        internal object Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Array.ConvertAll(args, a => a.GetType()), null);
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(point, localScale);

        public void LookAt(Transform target)
        {
            Vector3 d = (target.position - position).normalized;
            rotation = Quaternion.Euler(Mathf.Rad2Deg * (float)Math.Asin(-d.y), Mathf.Rad2Deg * (float)Math.Atan2(d.x, d.z), 0);
        }
    }
}
