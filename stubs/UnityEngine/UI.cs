// Stand-in for Unity's UI (UnityEngine.UI, Canvas): the components keep their state and fire their events; nothing is laid out or drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }

        public string sortingLayerName { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group { get; set; }

        /// <summary>
        /// 変わったときだけ onValueChanged を呼ぶ。グループの中で入れると他を切る
        /// </summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && group != null) group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>
    /// 入っているトグルを一つだけにする(グループは有効なトグルから探す)
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        internal void NotifyToggleOn(Toggle toggle)
        {
            var others = EngineHost.SceneObjects.SelectMany(go => go.GetComponents<Toggle>())
                .Where(t => t != toggle && t.group == this && t.isActiveAndEnabled).ToList();
            foreach (var other in others) other.isOn = false;
        }
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// Setting text fires no event here; Unity's InputField invokes onValueChanged when its
        /// text changes.
        /// </summary>
        public string text { get; set; } = "";
    }

    public class Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            public string text;

            public OptionData(string text) => this.text = text;
        }

        private int m_Value;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>
        /// 選んでいる項目。選択肢の範囲に収める(選択肢が無ければ変わらない)
        /// </summary>
        public int value
        {
            get => m_Value;
            set
            {
                // No event fires here; Unity's Dropdown also invokes onValueChanged when a new
                // value is set.
                if (options.Count > 0) m_Value = Mathf.Clamp(value, 0, options.Count - 1);
            }
        }

        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(text => new OptionData(text)));
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// スクロール位置(0..1)。中身は並べないので値だけを持つ
        /// </summary>
        public Vector2 normalizedPosition { get; set; }
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth { get; set; } = -1;

        public float preferredHeight { get; set; } = -1;
    }
}
