// Stand-in for Unity's UI package (UnityEngine.UI): the state of texts, buttons and images; nothing
// is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Sprite overrideSprite;
        public float fillAmount = 1;
    }
}
