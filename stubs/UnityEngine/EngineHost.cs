// Stand-in for the Unity engine: the host's part, called by the example and the tests (scenes, frames, input, look).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Where the pointer goes when a card is dropped on nothing.</summary>
        static readonly Vector3 Nowhere = new Vector3(5000, 5000);

        public static bool QuitRequested => Engine.quitRequested;

        /// <summary>Destroys every object and starts the clock again, for a new run.</summary>
        public static void Reset() => Engine.Reset();

        /// <summary>The builder makes a scene's objects when the scene loads.</summary>
        public static void AddScene(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>Loads a scene at the end of one frame.</summary>
        public static void LoadScene(string name)
        {
            Engine.RequestScene(name);
            Frame();
        }

        public static void Frame() => Engine.Frame();

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Engine.FrameSeconds); i++) Frame();
        }

        /// <summary>Presses a key for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.Press(key);
            Frame();
        }

        /// <summary>A Button's onClick when it is interactable; on anything else the first click handler up from the target.</summary>
        public static void Click(GameObject target, bool right = false, bool shift = false)
        {
            Input.Hold(KeyCode.LeftShift, shift);
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                if (button.interactable && button.isActiveAndEnabled) Engine.Safely(button.onClick.Invoke);
            }
            else
            {
                PointerEventData data = new PointerEventData { button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left };
                Handle<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            }
            Input.Hold(KeyCode.LeftShift, false);
        }

        /// <summary>Drags an object onto another, or onto nothing when target is null; one frame passes while it is dragged.</summary>
        public static void Drag(GameObject item, GameObject target)
        {
            PointerEventData data = new PointerEventData { pointerDrag = item };
            Handle<IBeginDragHandler>(item, h => h.OnBeginDrag(data));
            Input.mousePosition = target != null ? target.transform.position : Nowhere;
            Handle<IDragHandler>(item, h => h.OnDrag(data));
            Frame();
            if (target != null) Handle<IDropHandler>(target, h => h.OnDrop(data));
            Handle<IEndDragHandler>(item, h => h.OnEndDrag(data));
        }

        /// <summary>Sets a slider, which calls its listeners.</summary>
        public static void Slide(Slider slider, float value) => Engine.Safely(() => slider.value = value);

        /// <summary>Sends an event to the first active, enabled handler on the target or its parents, as the event system does.</summary>
        static void Handle<T>(GameObject target, Action<T> call) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                T handler = t.gameObject.components.OfType<Behaviour>().Where(b => b.isActiveAndEnabled).OfType<T>().FirstOrDefault();
                if (handler != null)
                {
                    Engine.Safely(() => call(handler));
                    return;
                }
            }
        }

        static IEnumerable<(GameObject go, int depth)> Shown()
        {
            IEnumerable<(GameObject, int)> Walk(GameObject go, int depth) =>
                go.activeSelf
                    ? new[] { (go, depth) }.Concat(go.transform.children.ToList().SelectMany(c => Walk(c.gameObject, depth + 1)))
                    : Enumerable.Empty<(GameObject, int)>();
            return Engine.objects.Where(go => go.transform.parent is null).ToList().SelectMany(go => Walk(go, 0));
        }

        /// <summary>An active object by name (the first in look's order) or by #id as look prints it.</summary>
        public static GameObject Find(string nameOrId) =>
            Shown().Select(s => s.go).FirstOrDefault(go => go.name == nameOrId || "#" + go.id == nameOrId);

        /// <summary>Every active object, a line each, indented by depth, with what a player would see or hear of it.</summary>
        public static string Look()
        {
            StringBuilder text = new StringBuilder();
            foreach ((GameObject go, int depth) in Shown())
            {
                text.Append(' ', depth * 2).Append(go.name).Append(" #").Append(go.id);
                foreach (Component c in go.components) text.Append(Describe(c));
                text.AppendLine();
            }
            return text.ToString();
        }

        static string Describe(Component component)
        {
            switch (component)
            {
                case TextMeshProUGUI label when label.enabled && label.text != "":
                    return " \"" + label.text.Replace("\n", "\\n") + "\"";
                case Image image:
                    return " image " + (image.sprite != null ? image.sprite.name : "-") + " " + image.color;
                case Slider slider:
                    return " slider " + Number(slider.value) + (slider.interactable ? "" : " (not interactable)");
                case Button button when !button.interactable:
                    return " (not interactable)";
                case CanvasGroup group:
                    return " alpha " + Number(group.alpha);
                case Animator animator when animator.currentState != null:
                    return " animator " + animator.currentState;
                case AudioSource source when source.isPlaying:
                    return " playing " + source.clip?.name + " volume " + Number(source.volume);
                default:
                    return "";
            }
        }

        static string Number(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
