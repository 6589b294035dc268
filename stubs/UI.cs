// Stand-in for Unity's UI (UnityEngine.UI) and TextMesh Pro (TMPro): the slider and label the game
// sets; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;
        public float value { get => current; set => current = Mathf.Clamp(value, 0, 1); }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
        public void SetText(string sourceText) => text = sourceText;
    }
}
