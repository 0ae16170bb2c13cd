// Stand-in for TextMeshPro's text components (TMP_Text, TextMeshProUGUI): a UI graphic that holds
// its text. Color comes from Graphic. Nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
