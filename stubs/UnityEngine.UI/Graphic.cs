// Stand-in for UnityEngine.UI.Graphic, Image and Text (Unity UI): what they show is kept as state, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool fillCenter = true;
        [SerializeField] private float m_FillAmount = 1f;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
