using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The scenes the game loads by name, and the prefabs it loads from Resources.
    /// </summary>
    public static class Scenes
    {
        public const string WorldMap = "worldmap";
        public const string Gameplay = "gameplay";

        private static bool registered;

        public static void Register()
        {
            if (registered)
            {
                return;
            }
            registered = true;
            SceneManager.Register(WorldMap, WorldMapScene.Build);
            SceneManager.Register(Gameplay, BattleScene.Build);
            Prefabs.Register();
        }
    }
}
