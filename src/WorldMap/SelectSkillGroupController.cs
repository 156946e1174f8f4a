/*
 * Group of weapon buttons. Reload forwards to each member's SelectWeaponButtonController.Reload,
 * so every member must carry that component.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class SelectSkillGroupController : GroupController
    {
        public void Reload()
        {
            foreach (GameObject btnObj in listMemebers)
            {
                btnObj.GetComponent<SelectWeaponButtonController>().Reload();
            }
        }
    }
}
