/*
 * Copies the video player's texture into the raw image every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Rendania.View {
    public class VideoView : MonoBehaviour {
        public VideoPlayer videoPlayer;
        public RawImage    rawImage;

        private void Update() => rawImage.texture = videoPlayer.texture;
    }
}
