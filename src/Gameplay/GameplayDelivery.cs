/*
 * Lazily created singleton that holds no state and only provides one shared instance through
 * Instance.
 */
using UnityEngine;

namespace Gameplay
{
    public class GameplayDelivery
    {
        private static GameplayDelivery instance;

        public static GameplayDelivery Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameplayDelivery();
                }
                return instance;
            }
        }
    }
}
