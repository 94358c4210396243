// Stands in for the TextMesh Pro UI text of the Unity engine (TMPro): not the engine, only what the game's
// scripts call. It draws nothing and holds its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text { get; set; } = "";
    }
}
