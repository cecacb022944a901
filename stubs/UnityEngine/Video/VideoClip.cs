// Stand-in for the Unity engine: a video asset (only its length).
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; private set; }

        // Stand-in only: the host makes placeholder clips.
        public static VideoClip Create(string name, double length) => new VideoClip { name = name, length = length };
    }
}
