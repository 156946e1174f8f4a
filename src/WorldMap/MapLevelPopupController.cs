/*
 * Popup for starting a chosen map. Init stores the opening position and restores the difficulty
 * saved for the current save slot in PlayerPrefs. It then fills in the map name and mini map,
 * opens the popup and disables the start button. SetLevel, called by the difficulty buttons,
 * changes and saves the difficulty. Update shows each frame whether the tower slots are full and a
 * special weapon is chosen. OnClickStartButton writes the map and difficulty into GameData, raises
 * maxMapIdUnlocked when needed and enters the game. It then writes the selected towers and sends a
 * start-game analytics event.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class MapLevelPopupController : NGUIPopupController
    {
        private const string AllReady = "Done!";
        private const string NeedSelectTowers = "Select 8 Towers and 1 Special Weaspon to start!";
        /// <summary>
        /// The current save slot id is prepended to this key, so each slot keeps its own
        /// difficulty.
        /// </summary>
        private const string KEY_BATTLE_LEVEL = "KEY_BATTLE_LEVEL";
        public int mapId;

        public BattleLevel battleLevel;

        [SerializeField]
        private UILabel txtMapName;

        [SerializeField]
        private UISprite miniMap;

        [SerializeField]
        private GameObject startButton;

        [SerializeField]
        private UILabel startButtonText;

        [SerializeField]
        private UILabel tutorialText;

        [SerializeField]
        private ToggleGroupController levelGroup;

        [SerializeField]
        private List<Sprite> listMiniMap;

        public ConfirmOpenShopPoppupController confirmOpenShopPoppupController;

        /// <summary>
        /// While this is false, Open returns right after the base call without activating the
        /// popup. OnCloseComplete sets it back to true.
        /// </summary>
        private bool isClosedComplete = true;

        private Vector3 startPosition = new Vector3(0, -1, 0);

        /// <summary>
        /// Recomputes the hint from the group controllers every frame, so the text needs no
        /// notification when the selection changes.
        /// </summary>
        public void Update()
        {
            if (SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.FullSlot() && SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.GetSelectedStatus())
            {
                tutorialText.text = AllReady;
            }
            else
            {
                tutorialText.text = NeedSelectTowers;
            }
        }

        /// <summary>
        /// Reloads the tower and skill lists only while the popup is open. Open calls this after
        /// activating the GameObject, so towers unlocked since the last open are re-checked.
        /// </summary>
        internal void Reload()
        {
            if (isOpen)
            {
                SingletonMonoBehaviour<MapLevelGroupManager>.Instance.selectTowerGroupController.Reload();
                SingletonMonoBehaviour<MapLevelGroupManager>.Instance.selectSkillGroupController.Reload();
            }
        }

        /// <summary>
        /// Order matters. The saved difficulty is restored and its toggle selected before the popup
        /// opens, and the start button is disabled last. EnableStartButton only acts when the
        /// requested state differs from the current one.
        /// </summary>
        public void Init(int mapId, Vector3 startPosition)
        {
            this.startPosition = startPosition;
            GetSelectedLevel();
            SetValue(mapId);
            Open();
            EnableStartButton(false);
        }

        public void OnClickStartButton()
        {
            Gameplay.GameData.Instance.MapID = mapId;

            // maxMapIdUnlocked only grows. Starting map 5 with a stored 3 raises it to 5, while
            // starting map 2 leaves it at 3.
            if (mapId > Middle.UserData.Instance.maxMapIdUnlocked)
            {
                Middle.UserData.Instance.maxMapIdUnlocked = mapId;
            }

            Gameplay.GameData.Instance.BattleLevel = battleLevel;
            WorldMapManager.Current.EnterGame();
            Gameplay.GameData.Instance.towerIdsSelected = SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.towersIdSelected;
            UISoundManager.Instance.PlayClick();

            string levelStr = string.Empty;

            // Converts the difficulty to its analytics value and falls back to the normal value
            // for any other BattleLevel.
            switch (battleLevel)
            {
                case BattleLevel.Normal:
                    levelStr = KeyAnalytics.VAL_LEVEL_NORMAL;
                    break;

                case BattleLevel.Hard:
                    levelStr = KeyAnalytics.VAL_LEVEL_HARD;
                    break;

                case BattleLevel.Nightmare:
                    levelStr = KeyAnalytics.VAL_LEVEL_NIGHTMARE;
                    break;

                default:
                    levelStr = KeyAnalytics.VAL_LEVEL_NORMAL;
                    break;
            }

            Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_MAP_LEVEL;
            Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_START_GAME;
            Singleton<PlatformEvent>.Instance.analyticLabelName = KeyAnalytics.LABE_MAP_SELECTED;
            // Sent one-based, so map id 0 is reported as 1.
            Singleton<PlatformEvent>.Instance.analyticValue = mapId + 1;
            Singleton<PlatformEvent>.Instance.analyticKeyName = KeyAnalytics.KEY_MAP_LEVEL;
            Singleton<PlatformEvent>.Instance.analyticValName = levelStr;
            Singleton<PlatformEvent>.Instance.analyticEventStartGame.Invoke();
        }

        /// <summary>
        /// A level outside 0 to 2 leaves battleLevel unchanged but is still saved. When
        /// GetSelectedLevel reads that value back, it also keeps whatever battleLevel already held.
        /// </summary>
        public void SetLevel(int level)
        {
            switch (level)
            {
                case 0:
                    battleLevel = BattleLevel.Normal;
                    break;

                case 1:
                    battleLevel = BattleLevel.Hard;
                    break;

                case 2:
                    battleLevel = BattleLevel.Nightmare;
                    break;
            }

            PlayerPrefs.SetInt(Middle.UserData.Instance.SlotIdSelecting + KEY_BATTLE_LEVEL, level);
        }

        public override void Open()
        {
            // The base Open runs even when the early return below is taken.
            base.Open();

            if (!isClosedComplete)
            {
                return;
            }

            gameObject.SetActive(true);
            Reload();
        }

        public override void Close()
        {
            base.Close();
            UISoundManager.Instance.PlayClose();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Compares against the UIButton's current enabled flag first, so repeated calls with the
        /// same value neither restart nor kill the scale tween. Enabling makes the button opaque
        /// with white text and a looping pulse. Disabling dims it to half alpha with grey text.
        /// </summary>
        public void EnableStartButton(bool enable)
        {
            if (enable != startButton.GetComponent<UIButton>().enabled)
            {
                startButton.GetComponent<UIButton>().enabled = enable;

                if (enable)
                {
                    startButton.GetComponent<UISprite>().color = Color.white;
                    startButtonText.color = Color.white;
                    PlayAnimationStartButton();
                }
                else
                {
                    startButton.GetComponent<UISprite>().color = new Color(1, 1, 1, .5f);
                    startButtonText.color = Color.grey;
                    StopAnimationStartButton();
                }
            }
        }

        /// <summary>
        /// Marks the close as finished and deactivates the popup, which lets a later Open activate
        /// it again.
        /// </summary>
        private void OnCloseComplete()
        {
            isClosedComplete = true;
            gameObject.SetActive(false);
        }

        private void GetSelectedLevel()
        {
            // Defaults to 0, meaning Normal, when nothing has been saved for this slot.
            int level = PlayerPrefs.GetInt(Middle.UserData.Instance.SlotIdSelecting + KEY_BATTLE_LEVEL, 0);

            switch (level)
            {
                case 0:
                    battleLevel = BattleLevel.Normal;
                    break;

                case 1:
                    battleLevel = BattleLevel.Hard;
                    break;

                case 2:
                    battleLevel = BattleLevel.Nightmare;
                    break;
            }

            // Syncs the difficulty toggles to the restored value.
            SelectLevel();
        }

        private void SetValue(int id)
        {
            mapId = id;
            string mapName = Parameter.WorldMapParameter.Instance.GetMapInfo(id).name;
            txtMapName.text = mapName;
            // Mini map sprites are looked up by name; for example, map 3 uses mini_map_3.
            miniMap.spriteName = "mini_map_" + id;
        }

        private void SelectLevel()
        {
            // The BattleLevel value is cast to int and used as the member index, so the group's
            // member order must match the enum's values.
            levelGroup.SelectedMember((int)battleLevel);
        }

        private void PlayAnimationStartButton()
        {
            // After a one-second delay, scales the label to 1.2 times over one second, then yo-yos
            // forever (-1 loops) until StopAnimationStartButton kills it.
            startButtonText.transform.DOScale(Vector3.one * 1.2f, 1).SetDelay(1).SetLoops(-1, LoopType.Yoyo);
        }

        private void StopAnimationStartButton()
        {
            // Killing the tween leaves the label at whatever scale it had reached, so the scale is
            // reset to one afterwards.
            startButtonText.transform.DOKill();
            startButtonText.transform.localScale = Vector3.one;
        }
    }
}
