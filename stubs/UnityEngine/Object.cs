// Stand-in for the Unity engine, not the engine itself: objects, components, prefab copies,
// transforms and coroutines, written for this project from what its scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == compares references, as object.Equals does
    public class Object
    {
        public string name;
        internal bool gone; // left the scene at the end of an earlier frame

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.gone, bNull = b is null || b.gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        // The scripts destroy whole game objects only.
        public static void Destroy(Object o)
        {
            // A component passed here fails the cast with InvalidCastException, unlike Unity,
            // which removes just that component from its object.
            if (o != null) ((GameObject)o).Mark();
        }

        // Copies the original's whole object; references inside the copied hierarchy point at the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.Copy(null, map);
            foreach (var component in map.Values.OfType<Component>()) component.Remap(map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return map[original];
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool dying; // destroyed in this frame

        public GameObject(string name)
        {
            this.name = name;
            Host.scene.Add(this);
            transform = AddComponent<Transform>();
        }

        GameObject(GameObject source)
        {
            name = source.name;
            tag = source.tag;
            Host.scene.Add(this);
        }

        /// <summary>
        /// Matches the exact name only; a name with slashes is not read as a path through the
        /// hierarchy, as it is in Unity.
        /// </summary>
        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag never defined gives null here, as any tag no live object carries does, unlike
        /// Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.scene.FirstOrDefault(g => g.tag == tag);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        internal void Mark()
        {
            dying = true;
            foreach (var child in transform.children) child.gameObject.Mark();
        }

        internal void Send(string message, object argument)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray()) script.Send(message, argument);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(this);
            map[this] = copy;
            foreach (var component in components)
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            copy.transform = (Transform)map[transform];
            copy.transform.Attach(parent);
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public GUIText guiText => GetComponent<GUIText>();
        public Animation animation => GetComponent<Animation>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // Runs once a frame after the scripts' Update.
        internal virtual void Tick() { }

        internal Component Clone()
        {
            var clone = (Component)MemberwiseClone();
            clone.Copied();
            return clone;
        }

        protected virtual void Copied() { }

        internal void Remap(Dictionary<Object, Object> map)
        {
            const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(fields))
                {
                    var value = field.GetValue(this);
                    if (value is Object o && map.TryGetValue(o, out var copy)) field.SetValue(this, copy);
                    else if (value is Object[] array)
                    {
                        array = (Object[])array.Clone();
                        for (var i = 0; i < array.Length; i++)
                            if (array[i] is not null && map.TryGetValue(array[i], out var element)) array[i] = element;
                        field.SetValue(this, array);
                    }
                }
        }
    }

    public class MonoBehaviour : Component
    {
        class Routine { public IEnumerator steps; public float wait; }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool started;
        List<Routine> routines = new List<Routine>();

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        void Step(IEnumerator steps)
        {
            if (steps.MoveNext()) routines.Add(new Routine { steps = steps, wait = (steps.Current as WaitForSeconds)?.seconds ?? 0 });
        }

        /// <summary>
        /// A yield of anything but WaitForSeconds waits no time, so a coroutine started in Update
        /// resumes later in the same frame. A wait's countdown already includes the frame it began
        /// in. In Unity, a yield of null resumes on the next frame.
        /// </summary>
        internal override void Tick()
        {
            foreach (var routine in routines.ToArray())
                if ((routine.wait -= Time.deltaTime) <= 1e-4f)
                {
                    routines.Remove(routine);
                    Step(routine.steps);
                }
        }

        protected override void Copied()
        {
            started = false;
            routines = new List<Routine>();
        }

        // Calls a script method by name, public or private; its exceptions reach the host.
        internal void Send(string message, params object[] arguments)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception stops the host's frame here, unlike Unity, which logs an exception
            // thrown from a script message and goes on.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
        }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
        }

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        protected override void Copied() => children = new List<Transform>();
    }
}
