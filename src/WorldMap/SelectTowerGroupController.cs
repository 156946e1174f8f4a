/*
 * Group of tower picker buttons. In Awake, each member is initialised with its list index as the
 * tower id, so member order decides which tower each button shows. A context menu command does the
 * editor-only setup through InitEditor, and Reload forwards to every button.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class SelectTowerGroupController : GroupController
    {
        private void Awake()
        {
            InitMember();
        }

        [ContextMenu("Init")]
        private void InitMemberEditor()
        {
            //In editor mode
            for (int i = 0; i < listMemebers.Count; ++i)
            {
                SelectTowerButtonController ctrl = listMemebers[i].GetComponent<SelectTowerButtonController>();
                ctrl.InitEditor(i);
            }
        }

        private void InitMember()
        {
            for (int i = 0; i < listMemebers.Count; ++i)
            {
                SelectTowerButtonController ctrl = listMemebers[i].GetComponent<SelectTowerButtonController>();
                ctrl.Init(i);
            }
        }

        internal void Reload()
        {
            foreach (GameObject btnObj in listMemebers)
            {
                btnObj.GetComponent<SelectTowerButtonController>().Reload();
            }
        }
    }
}
