/*
 * Shared grid builder for column-based hex maps: it instantiates the Field prefab once per
 * coordinate, column by column, places it with a fixed offset formula and lets the subclass
 * configure it. SetSurroundingFields links a tile to up to six neighbours, choosing the offsets by
 * whether its column is even or odd. SetMapSize has to run and grid has to be created before the
 * tiles are spawned.
 */
using UnityEngine;

namespace Rendania.Services
{
    public abstract class MapGenerator
    {
        public FieldsMap<IField> grid;
        public Transform parent;

        protected int Width { get; private set; }

        protected int Height { get; private set; }

        public void SetMapSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetSurroundingFields(IField field)
        {
            // Odd columns sit half a row higher than even ones, so the diagonal neighbours are at
            // y-1 for even columns and at y+1 for odd columns.
            if(field.X % 2 == 0)
                AddForEvenField(field);
            else
                AddForOddField(field);
        }

        private void AddForEvenField(IField field)
        {
            if(field.Y < Height - 1)
                field.nearbyFields.Add(grid.GetField(field.X, field.Y + 1));

            if(field.X + 1 < Width)
                field.nearbyFields.Add(grid.GetField(field.X + 1, field.Y));

            if(field.Y > 0 && field.X < Width - 1)
                field.nearbyFields.Add(grid.GetField(field.X + 1, field.Y - 1));

            if(field.Y > 0)
                field.nearbyFields.Add(grid.GetField(field.X, field.Y - 1));

            if(field.X > 0 && field.Y > 0)
                field.nearbyFields.Add(grid.GetField(field.X - 1, field.Y - 1));

            if(field.X > 0)
                field.nearbyFields.Add(grid.GetField(field.X - 1, field.Y));
        }

        private void AddForOddField(IField field)
        {
            if(field.Y < Height - 1)
                field.nearbyFields.Add(grid.GetField(field.X, field.Y + 1));

            if(field.X < Width - 1 && field.Y < Height - 1)
                field.nearbyFields.Add(grid.GetField(field.X + 1, field.Y + 1));

            if(field.X < Width - 1)
                field.nearbyFields.Add(grid.GetField(field.X + 1, field.Y));

            if(field.Y > 0)
                field.nearbyFields.Add(grid.GetField(field.X, field.Y - 1));

            // An odd column has x of at least 1, so its left neighbour always exists and needs no
            // bound check.
            field.nearbyFields.Add(grid.GetField(field.X - 1, field.Y));

            if(field.X > 0 && field.Y < Height - 1)
                field.nearbyFields.Add(grid.GetField(field.X - 1, field.Y + 1));
        }

        protected void SpawnFields()
        {
            var fieldPrefab = Resources.Load<GameObject>(PrefabAttribute.PrefabPath<Field>());

            for(int x = 0; x < Width; x++)
            {
                for(int y = 0; y < Height; y++)
                {
                    // Looping over x on the outside makes the list x-major; e.g. with height 3,
                    // tile (1, 2) is the sixth entry.
                    grid.fields.Add(SpawnGrass(x, y, fieldPrefab));
                }
            }
        }

        private IField SpawnGrass(int x, int y, GameObject prefab)
        {
            var grass = GameObject.Instantiate(prefab, parent);
            grass.transform.localPosition = CalculateFieldPosition(x, y);
            var field = grass.GetComponent<IField>();
            SetupField(field, x, y);

            return field;
        }

        protected abstract void SetupField(IField field, int x, int y);

        public Vector2 CalculateFieldPosition(int x, int y)
        {
            // Example: tile (2, 1) lands at (2.6, 2.25), and tile (3, 1) lands at (3.9, 3.0).
            float yPadding = x % 2 == 0 ? (0.75f) : 1.5f;
            return new Vector2(x * 1.3f, y * 1.5f + yPadding);
        }
    }
}
