// Stand-in for the Unity engine, written for this project from what the scripts of src/ call:
// objects, components, transforms and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The object leaves the scene t seconds of game time later.</summary>
        public static void Destroy(GameObject obj, float t)
        {
            Engine.Destroy(obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>Active, not destroyed, and so are its parents: it gets messages and is found.</summary>
        internal bool Live => active && !destroyed && (transform.parent == null || transform.parent.gameObject.Live);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.Live && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.Live && o.tag == tag).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPosition;
        private Vector3 angles;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting it keeps the world position; from then on the child moves with its parent.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>Euler degrees, each kept in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        /// <summary>The local up axis, turned by the z angle.</summary>
        public Vector3 up
        {
            get
            {
                double z = angles.z * Math.PI / 180;
                return new Vector3((float)-Math.Sin(z), (float)Math.Cos(z), 0);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = angles + eulers;
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string n)
        {
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }

        private static float Wrap(float degrees)
        {
            return (degrees % 360 + 360) % 360;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method, private ones too, that many seconds of game time later.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }
    }
}
