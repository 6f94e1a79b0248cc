// Stand-in for UnityEngine.UI.Dropdown (Unity UI): a list of options and the chosen index, with its change event.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        [SerializeField] private int m_Value;

        /// <summary>
        /// As Unity's: ignored when equal to the current value or when there are no options; otherwise
        /// clamped to an option index and reported through onValueChanged.
        /// </summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<string> texts)
        {
            foreach (var t in texts) options.Add(new OptionData(t));
        }

        /// <summary>Empties the list and puts the value back to 0 without an event.</summary>
        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }
    }
}
