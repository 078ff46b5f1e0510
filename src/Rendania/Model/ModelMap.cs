/*
 * Serializable data for a saved map: map collections, actor settings, city spawn changes, custom
 * props and per-tile records. ModelFieldsMap keeps its tiles in one flat list ordered by x and
 * then y, so GetField finds tile (x, y) at index height * x + y.
 */
using System.Collections.Generic;
using System.Linq;
using Rendania.Model;
using UnityEngine;

namespace Rendania.Model
{
    [CreateAssetMenu(menuName = "Hex/MapEditor/MapsCollection")]
    public class MapsCollection : SO
    {
        public List<MapModel> maps;
    }

    public class ActorModel : SO
    {
        public Race race;
        public Faction faction;
        public Vector2Int origin;
        public bool isPlayer;
    }

    [CreateAssetMenu(menuName = "Hex/MapEditor/CityModelsList")]
    public class CityModelsList : SO
    {
        public List<CitySpawnChange> list;
    }

    [System.Serializable]
    public class CitySpawnChange
    {
        public Vector2Int field;
        public int spawnwChange;
        public bool spawn = true;
    }

    public class CustomElementModel : SO
    {
        public GameObject prefab;
        public Vector3 position;
        public Vector3 rotation;
    }

    [System.Serializable]
    public class FieldModel : SO
    {
        public FieldType type;
        public Faction faction;
        public Sprite sprite;
        public int x;
        public int y;
        public float rotation;
    }

    [System.Serializable]
    public class ModelFieldsMap
    {
        public List<FieldModel> fields = new List<FieldModel>();
        public int height;
        public int width;

        public FieldModel GetField(int x, int y)
        {
            // Coordinates outside 0..width-1 or 0..height-1 throw rather than reading some other
            // tile.
            if(x < 0 || y < 0 || x >= width || y >= height)
                throw new System.ArgumentOutOfRangeException(" X: " + x + " Y: " + y);

            // Example: with height 10, tile (2, 3) is at index 23; this holds only when the list
            // is in Sort order and has all width * height entries.
            return fields[height * x + y];
        }

        public void Sort()
        {
            fields = fields.OrderBy(f => f.x).ThenBy(f => f.y).ToList();
        }
    }
}
