// Stand-in for UIWidgets.Accordion (UIWidgets asset): items whose content shows while they are open.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UIWidgets
{
    /// <summary>One section: a header (ToggleObject) and the content it opens (ContentObject).</summary>
    [Serializable]
    public class AccordionItem
    {
        public GameObject ToggleObject;
        public GameObject ContentObject;
        [SerializeField] private bool m_Open;

        /// <summary>Setting it shows or hides ContentObject at once.</summary>
        public bool Open
        {
            get { return m_Open; }
            set { m_Open = value; if (ContentObject != null) ContentObject.SetActive(value); }
        }
    }

    public class Accordion : MonoBehaviour
    {
        public List<AccordionItem> DataSource = new List<AccordionItem>();

        // Shows each item's content as its Open says, and lets a Button on its header open or close it.
        void Start()
        {
            foreach (var item in DataSource)
            {
                if (item.ContentObject != null) item.ContentObject.SetActive(item.Open);
                var header = item.ToggleObject != null ? item.ToggleObject.GetComponent<Button>() : null;
                if (header != null) header.onClick.AddListener(() => item.Open = !item.Open);
            }
        }
    }
}
