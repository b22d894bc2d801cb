// Stand-in for TextMeshPro, not the package: the text that the dialogue scripts write.
namespace TMPro
{
    /// <summary>
    /// This is a plain Component here; TextMeshPro's derives from MonoBehaviour.
    /// </summary>
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
