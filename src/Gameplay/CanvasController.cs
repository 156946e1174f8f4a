/*
 * Holds the gameplay HUD texts, buttons and popups, and writes game state from GameData into them
 * on request. Awake publishes the instance through the static Current and shows or hides the test
 * panel according to TestConfig. Start sets the wave icon for the battle level. The settings and
 * end-game popups are built from prefabs under this canvas the first time their property is read,
 * and reused afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class CanvasController : MonoBehaviour
    {
        public Text waveMessage;
        public Text moneyMessage;
        public Text missonMessage;
        public Text mapLevelMessage;
        public Text heathMessage;

        public PauseButtonController pauseButtonController;
        public SpeedButtonController speedButtonController;

        public UpgradeTowerPopupController upgradeTowerPopupController;
        public GroupChooseController groupChooseController;

        [SerializeField] Image waveIcon;

        /// <summary>
        /// Indexed by the integer value of BattleLevel, so it needs one sprite per level value.
        /// </summary>
        public Sprite[] missionLevelIcon;

        [SerializeField] GameObject prefabSetting;
        [SerializeField] GameObject prefabEndgame;
        SettingPopupController _settingPopupController;
        EndGamePupupController _endGamePupupController;

        public bool isSettingPopupExist;

        public UITestGroup uiTest;

        public static CanvasController Current { get; set; }

        void Awake()
        {
            // Each Awake overwrites Current, so the canvas loaded last is the one reached through
            // it.
            Current = this;
            CheckUITest();
        }

        void Start()
        {
            SetWaveIcon();
        }

        void SetWaveIcon()
        {
            BattleLevel battleLevel = GameData.Instance.BattleLevel;
            waveIcon.GetComponent<Image>().sprite = missionLevelIcon[(int)battleLevel];
        }

        void CheckUITest()
        {
            uiTest.gameObject.SetActive(Singleton<TestConfig>.Instance.UiTest);
        }

        public SettingPopupController settingPopupController{
            get{
                // Unity's overloaded == makes a destroyed popup count as null, so the next read
                // builds a new one.
                if(_settingPopupController == null) {
                    GameObject settingObj = Instantiate(prefabSetting);
                    settingObj.transform.SetParent(transform);
                    settingObj.transform.localScale = Vector3.one;
                    settingObj.transform.localPosition = Vector3.zero;

                    _settingPopupController = settingObj.GetComponent<SettingPopupController>();
                    // Only set here and never cleared in this class.
                    isSettingPopupExist = true;
                }
                return _settingPopupController;
            }
            set{
                _settingPopupController = value;
            }
        }

        public EndGamePupupController endGamePupupController{
            get{
                if(_endGamePupupController == null) {
                    GameObject endgamePopup = Instantiate(prefabEndgame);
                    endgamePopup.transform.parent = this.transform;
                    endgamePopup.transform.localScale = Vector3.one;
                    endgamePopup.transform.localPosition = Vector3.zero;

                    this._endGamePupupController = endgamePopup.GetComponent<EndGamePupupController>();
                }
                return _endGamePupupController;
            }
            set{
                _endGamePupupController = value;
            }
        }

        public void SetWaveMessage()
        {
            int currentWave = GameData.Instance.CurrentWave;
            int totalWave = GameData.Instance.TotalWave;
            this.waveMessage.text = "WAVE " + currentWave + "/" + totalWave;
        }
        public void SetHealthMessage()
        {
            int currentHealth = GameData.Instance.CurrentHealth;
            int totalHealth = GameData.Instance.TotalHealth;
            this.heathMessage.text = currentHealth + "/" + totalHealth;
        }
        public void SetMoneyMessage()
        {
            int money = GameData.Instance.Money;
            this.moneyMessage.text = string.Empty + money;
        }
        public void InitGame()
        {
            // MapID 0 shows "Mission 1".
            int map = GameData.Instance.MapID + 1;
            this.missonMessage.text = "Mission " + map;
            groupChooseController.MoveIn();
        }
    }
}
