// Stand-in for the TextMesh Pro text module: the text the scripts set.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour { public string text = ""; }
    public class TextMeshPro : MonoBehaviour { public string text = ""; }
}
