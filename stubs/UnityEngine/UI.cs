// Stand-in for the Unity engine's UI and events modules (UnityEngine.UI, UnityEngine.Events): the fields the scripts read and write.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> dinleyiciler = new List<UnityAction>();
        public void AddListener(UnityAction call) { dinleyiciler.Add(call); }
        public void RemoveAllListeners() { dinleyiciler.Clear(); }
        public void Invoke() { foreach (var d in dinleyiciler.ToArray()) d(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class InputField : MonoBehaviour { public string text = ""; }
    public class Dropdown : MonoBehaviour { public int value; }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }
}
