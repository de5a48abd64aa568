// Stand-in for the Unity engine: objects, components, behaviours, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the object's name and tag to a new object at the given place.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, System.Numerics.Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects can be destroyed here: a component passed in fails the cast and
            // throws. Unity instead removes just that component.
            Engine.destroyed.Add((GameObject)obj);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options argument is ignored here. Unity logs an error under RequireReceiver when
            // no method takes the message, but this stub does nothing.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Receive(methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.GetComponent<Renderer>();
        public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        /// <summary>Calls the method of that name, whatever its visibility; a coroutine runs as one.</summary>
        internal void Receive(string methodName, object value)
        {
            var method = Method(methodName);
            if (method == null) return;
            var result = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
            if (result is IEnumerator routine) Run(routine, methodName);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Run((IEnumerator)Method(methodName).Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        public void StopCoroutine(string methodName)
        {
            foreach (var coroutine in Engine.coroutines)
                if (coroutine.owner == this && coroutine.name == methodName) coroutine.done = true;
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        MethodInfo Method(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        Coroutine Run(IEnumerator routine, string methodName)
        {
            var coroutine = new Coroutine { owner = this, name = methodName, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Runs to its next yield once a frame, when what it waits for is over.</summary>
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool done;
        object waitFor;
        double until;
        int frame = -1;

        internal void Step()
        {
            if (done || frame == Engine.frame) return;
            if (waitFor is Coroutine inner && !inner.done || Engine.clock + 1e-4 < until) return;
            frame = Engine.frame;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            waitFor = routine.Current;
            until = waitFor is WaitForSeconds wait ? Engine.clock + wait.seconds : 0;
        }
    }
}
