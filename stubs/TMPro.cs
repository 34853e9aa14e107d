// Stand-in for TextMeshPro's UI text: it keeps the text it is given.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = string.Empty;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
