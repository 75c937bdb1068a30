// Stand-in for TextMeshPro: a text component that holds its text; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
    }
}
