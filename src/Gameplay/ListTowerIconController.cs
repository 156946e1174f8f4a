/*
 * Exposes a list of tower icon sprites through the static Current, which Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class ListTowerIconController : MonoBehaviour 
    {
        public List<Sprite> listIconSprite = new List<Sprite>();

        public static ListTowerIconController Current { get; set; }

        void Awake()
        {
            Current = this;
        }
    }
}
