// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems) and TextMeshPro (TMPro),
// which no registry serves: every object is UI on a screen-space overlay canvas, its pivot at its centre.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    /// <summary>
    /// Equality here is exact, field by field, while Unity's Vector3 == counts two vectors as equal
    /// within about 1e-5.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Rect
    {
        public float width, height;
    }

    public class GameObject
    {
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Gives the latest-made object of that name even when it is inactive, while Unity's
        /// GameObject.Find skips inactive objects.
        /// </summary>
        public static GameObject Find(string name) => all.LastOrDefault(o => o.name == name);

        /// <summary>
        /// A component without the method is skipped silently, while Unity's default SendMessage
        /// logs an error when no component receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }
    public class Canvas : MonoBehaviour { }
    public class Camera : MonoBehaviour { }

    public class Sprite
    {
        public string name;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Only adds the parents' positions, while Unity also applies each parent's rotation and
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Draw order: nothing to do without a renderer.
        public void SetAsLastSibling() { }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera camera, Vector3 position) => position;

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera camera, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.position;
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            var d = screenPoint - rect.position;
            return Math.Abs(d.x) <= rect.sizeDelta.x / 2 && Math.Abs(d.y) <= rect.sizeDelta.y / 2;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int buttonDown = -1;
        public static bool GetMouseButtonDown(int button) => button == buttonDown;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
