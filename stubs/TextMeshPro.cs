// Stand-in for TextMeshPro's UI text component: no renderer runs, it holds the text and colour that would be drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
