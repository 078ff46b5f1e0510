namespace Rendania.Services
{
    /// <summary>
    /// Picks a connectable field's sprite from the sides where it touches fields of its own type:
    /// bit i of the mask is side i, counted clockwise from up. Even columns sit half a row lower
    /// than odd ones.
    /// </summary>
    public class EdgeGeneratorService : Service, IEdgeGeneratorService
    {
        public EdgeSprite GetFieldSprite(IField field)
        {
            var terrains = Controller.AssetsReferences.GetConnectableTerrains(field.Type);
            return new EdgeSprite(terrains?.GetSprite(JoinedSides(field)), 0f);
        }

        private static int JoinedSides(IField field)
        {
            int mask = 0;
            foreach (var nearby in field.nearbyFields)
            {
                if (nearby.Type != field.Type)
                    continue;

                int side = SideOf(field, nearby);
                if (side >= 0)
                    mask |= 1 << side;
            }
            return mask;
        }

        /// <summary>
        /// 0 up, 1 up-right, 2 down-right, 3 down, 4 down-left, 5 up-left; -1 if not adjacent.
        /// </summary>
        private static int SideOf(IField field, IField nearby)
        {
            int dx = nearby.X - field.X;
            // Seen from an even column, the side columns' rows sit half a row higher.
            int dy = nearby.Y - field.Y + (field.X % 2 == 0 && dx != 0 ? 1 : 0);

            if (dx == 0)
                return dy == 1 ? 0 : dy == -1 ? 3 : -1;
            if (dx == 1)
                return dy == 1 ? 1 : dy == 0 ? 2 : -1;
            if (dx == -1)
                return dy == 1 ? 5 : dy == 0 ? 4 : -1;
            return -1;
        }
    }
}
