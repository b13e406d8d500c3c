// Stand-in for the Unity engine's UI, events, scene manager and TextMeshPro: only what the game, the example and the tests use.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Setting a new value calls the listeners.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                // Unity's Slider also clamps the value to its minimum and maximum, and rounds it
                // when whole numbers are set; this stub stores any value as given.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>At the end of each frame puts its active children at its own position.</summary>
    public class HorizontalLayoutGroup : Behaviour, IFrameTick
    {
        /// <summary>
        /// Unity's HorizontalLayoutGroup lays its children out side by side with spacing and
        /// padding; here every active child is moved onto the group's own position.
        /// </summary>
        void IFrameTick.Tick()
        {
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf) child.position = transform.position;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left,
            Right
        }

        public GameObject pointerDrag { get; set; }
        public InputButton button { get; set; }
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
