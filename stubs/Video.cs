// Stands in for the Unity engine's video player (UnityEngine.Video): not the engine, only what the game's
// scripts call. It plays nothing.
namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        /// <summary>
        /// The clip's length in seconds, as the host sets it.
        /// </summary>
        public double length { get; set; }
    }
}
