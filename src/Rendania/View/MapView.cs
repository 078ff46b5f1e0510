namespace Rendania.View
{
    /// <summary>
    /// The map's view side on the controller: keeps the camera dragging within each new map.
    /// </summary>
    public class MapView : HexMB
    {
        public CameraMover cameraMover;

        private void Start()
        {
            Controller.Services.OnMapReady += OnMapReady;
        }

        private void OnMapReady()
        {
            cameraMover.RedefineBounds();
        }

        /// <summary>
        /// Dragging stops with the game; the camera manager turns it back on for the next one.
        /// </summary>
        public void GameEnded()
        {
            cameraMover.enabled = false;
        }
    }
}
