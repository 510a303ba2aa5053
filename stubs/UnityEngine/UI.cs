// Stand-in for the UnityEngine game engine API (not available here): the UnityEngine.UI components the
// game uses, Text and Image (nothing is drawn; the values are kept).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1f;

        public Color color { get; set; } = Color.white;

        /// <summary>Clamped to 0..1 on set, as the engine does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
