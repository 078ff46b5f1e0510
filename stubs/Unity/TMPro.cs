// Stands in for TextMesh Pro (TMPro): text components that hold their text, and the input field.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";

        public string text
        {
            get => m_text;
            set => m_text = value;
        }

        /// <summary>No glyphs: the bounds are 0.25 units wide per character, 0.5 high.</summary>
        public Mesh mesh => new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(0.25f * (m_text?.Length ?? 0), 0.5f, 0)) };
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }
    }
}
