// Stands in for the Unity engine's UI Toolkit namespace (UnityEngine.UIElements): not the engine. The game's
// scripts name the namespace and call nothing in it; this empty marker only makes the namespace exist.
namespace UnityEngine.UIElements
{
    internal static class NamespaceMarker
    {
    }
}
