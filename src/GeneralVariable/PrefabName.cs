/*
 * Builds Resources paths for prefabs from fixed folder names plus the ids passed in; one lazily
 * created instance serves every caller.
 */
namespace GeneralVariable
{
    /// <summary>
    /// Resources paths of the prefabs the game loads by name.
    /// </summary>
    public class PrefabName
    {
        static PrefabName instance;

        public static PrefabName Instance
        {
            get
            {
                if (instance == null)
                    instance = new PrefabName();

                return instance;
            }
        }

        public string GetMenuBackgroundMusicPrefabName()
        {
            return "Sounds/MenuBackgroundMusic";
        }

        /// <summary>
        /// Id and level are joined with underscores, e.g. id 3 at level 1 gives Towers/tower_3_1.
        /// </summary>
        public string GetTowerPrefabName(int id, int level)
        {
            return "Towers/tower_" + id + "_" + level;
        }

        public string GetBulletPrefabName(int id, int level)
        {
            return "Bullets/bullet_" + id + "_" + level;
        }

        /// <summary>
        /// n is put in as given, e.g. 2 gives Explosions/explosion_2.
        /// </summary>
        public string GetExplosionPrefabName(int n)
        {
            return "Explosions/explosion_" + n;
        }

        public string GetAirCraftRocketExplosion()
        {
            return "Explosions/AirCraftRocketExplosion";
        }
    }
}
