/*
 * Singleton holding the tower, selected-tower, skill and special-weapon group controllers of the
 * map level popup. Other controllers reach them through
 * SingletonMonoBehaviour<MapLevelGroupManager>.Instance.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class MapLevelGroupManager : SingletonMonoBehaviour<MapLevelGroupManager>
    {
        public SelectTowerGroupController selectTowerGroupController;
        public TowerSlectedGroupController towerSlectedGroupController;
        public SelectSkillGroupController selectSkillGroupController;
        public SpecialWeaponSelectedButtonController specialWeaponSelectedButtonController;
    }
}
