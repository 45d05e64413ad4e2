// Stand-in for Unity's UnityEngine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            // Only this conversion sees destruction. == is not overloaded here, so a destroyed
            // object still differs from null, while Unity's == reports it equal.
            return obj != null && !obj.destroyed;
        }

        //a prefab from Resources is built anew from its layout
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            // Only a prefab loaded by Resources can be copied here, since the copy is rebuilt from
            // its layout; Unity clones any object, with its current field values.
            return (T)(Object)Engine.Build(((GameObject)(Object)original).layout, parent)[0];
        }

        public static void Destroy(Object obj)
        {
            // Only whole GameObjects can be destroyed here; Unity can also remove a single
            // component.
            Engine.destroys.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.components.OfType<T>().FirstOrDefault(c => (c as Component).gameObject.activeInHierarchy);
        }
    }

    public class GameObject : Object
    {
        internal string layout;
        internal bool kept;
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        //a prefab: its layout, outside the scene
        internal GameObject(string name, string layout)
        {
            this.name = name;
            this.layout = layout;
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            activeSelf = value;
            if (value)
            {
                Engine.Wake(this);
                return;
            }
            Engine.coroutines.RemoveAll(c => !c.Item1.gameObject.activeInHierarchy);
            foreach (Rigidbody2D rb in GetComponentsInChildren<Rigidbody2D>(true))
            {
                rb.velocity = Vector2.zero;
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            if (!Engine.building && activeInHierarchy)
            {
                Engine.Wake(this);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeSelf)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/', 2);
            // A plain name matches only root objects here; Unity searches every active object,
            // children included.
            GameObject root = Engine.objects.FirstOrDefault(obj => obj.transform.parent == null && obj.name == path[0] && obj.activeSelf);
            if (root == null || path.Length == 1)
            {
                return root;
            }
            Transform child = root.transform.Find(path[1]);
            return child ? child.gameObject : null;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        //runs to the first yield now, then one step each frame
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(child => child.name == name);
            }
            return found;
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            // Only the z part turns here; Unity rotates about x and y too, in local space by
            // default.
            rotation = Quaternion.Euler(0, 0, rotation.eulerAngles.z + eulers.z);
        }
    }
}
