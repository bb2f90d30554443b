// Stand-in for TextMeshPro's UI text component: just the text.
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// UI text.
    /// </summary>
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";

        public void SetText(string p_text) => text = p_text;
    }
}
