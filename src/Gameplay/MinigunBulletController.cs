/*
 * Bullet type whose empty Start and Update run in place of the BulletController ones.
 */
using UnityEngine;

namespace Gameplay
{
    public class MinigunBulletController : BulletController
    {
        void Start()
        {

        }

        void Update()
        {

        }
    }
}
