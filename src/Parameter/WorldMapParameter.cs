/*
 * Loads the map rows once, on first use of Instance, into MapInfo objects and finds a map by its
 * row position, so GetMapInfo(id) returns map id only while the file lists ids 0, 1, 2 and so on
 * in order. The area helpers compare areaId across all maps.
 */
using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// The map table (maps.csv), one row per map id in order.
    /// </summary>
    public class WorldMapParameter
    {
        static WorldMapParameter instance;
        List<MapInfo> maps = new List<MapInfo>();

        public static WorldMapParameter Instance
        {
            get
            {
                if (instance == null)
                    instance = new WorldMapParameter();

                return instance;
            }
        }

        WorldMapParameter()
        {
            foreach (string[] c in Csv.Read("maps"))
            {
                MapInfo map = new MapInfo();
                map.id = int.Parse(c[0]);
                map.areaId = int.Parse(c[1]);
                map.name = c[2];
                map.description = c[3];
                map.starRequirement = int.Parse(c[4]);
                map.money = int.Parse(c[5]);
                map.health = int.Parse(c[6]);
                map.lineCount = int.Parse(c[7]);
                maps.Add(map);
            }
        }

        public MapInfo GetMapInfo(int id)
        {
            return maps[id];
        }

        public List<MapInfo> GetListMap()
        {
            // Returns the stored list, not a copy, so changes made by a caller persist.
            return maps;
        }

        public int GetAreaId(int mapId)
        {
            return maps[mapId].areaId;
        }

        public int GetStarCountRequirement(int mapId)
        {
            return maps[mapId].starRequirement;
        }

        /// <summary>
        /// The number of maps in mapId's area.
        /// </summary>
        public int GetMissionCountInAreas(int mapId)
        {
            int count = 0;
            foreach (MapInfo map in maps)
            {
                // Example: maps in areas 0,0,0,1,1 give 3 for any mapId in area 0 and 2 for either
                // map in area 1; the map itself is counted.
                if (map.areaId == maps[mapId].areaId)
                    count++;
            }

            return count;
        }
    }
}
