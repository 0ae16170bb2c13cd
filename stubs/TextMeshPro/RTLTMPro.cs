// Stand-in for RTLTMPro's RTLTextMeshPro (right-to-left text on TextMeshPro): it holds the text it is
// given as is. Nothing is drawn.
namespace RTLTMPro
{
    public class RTLTextMeshPro : TMPro.TextMeshProUGUI
    {
        public override string text
        {
            get { return base.text; }
            set { base.text = value; }
        }
    }
}
