// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro): the text it shows is kept, nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }
}
