// Stands in for UnityEngine.Video: a VideoPlayer that plays nothing (no texture).
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public Texture texture => null;
    }
}
