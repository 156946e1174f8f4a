/*
 * Runs one battle around the shared GameData singleton. Start clears GameData and fills in the
 * chosen map's waves, money, health and line count. Every frame, Update refreshes the wave,
 * health, money and charge labels, charges and fires the air-craft weapon, and checks for victory.
 * Defeat comes through DecreaseHealth. Both endings go through EndGame, which sets IsGameOver;
 * after that, Update only refreshes labels. The button handlers pause, resume, restart or leave,
 * and each reports the current wave to analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using Middle;
using Parameter;

namespace Gameplay
{
    /// <summary>
    /// The battle's start class: loads the map's waves, money and health, runs the start-wave
    /// button and the air-craft weapon, and ends the battle in victory or defeat.
    /// </summary>
    public class GameplayManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so other objects can reach the battle from their Start or later.
        /// </summary>
        public static GameplayManager Current { get; set; }

        public GameObject towerRange;
        [SerializeField] GameObject startWaveButton;
        [SerializeField] GameObject flyingWarning;
        [SerializeField] Text airCraftText;
        // Seconds of a running battle to charge the weapon from 0 to 100 percent.
        [SerializeField] float airCraftChargeTime = 30f;
        [SerializeField] float airCraftRadius = 1.5f;
        [SerializeField] int airCraftDamage = 300;

        /// <summary>
        /// The charge is kept as a float so the small per-frame gains add up; PercentAirCraft only
        /// gets its whole part.
        /// </summary>
        float airCraftCharge;

        void Awake()
        {
            Current = this;
        }

        void Start()
        {
            GameData data = GameData.Instance;
            data.ResetGameData();
            data.isRestart = false;
            data.IsMovingSpecialWeapon = false;
            data.Speed = 1;

            // Each row of the map's wave table becomes one timed spawn in GameData, keyed by its
            // wave and its number within that wave.
            foreach (EnemyWave enemyWave in WaveParameter.Instance.GetListEnemyWave(data.MapID))
            {
                data.SetEnemyData(enemyWave.wave, enemyWave.no, enemyWave.time, enemyWave.id, enemyWave.gate);
            }

            MapInfo mapInfo = WorldMapParameter.Instance.GetMapInfo(data.MapID);
            data.Money = mapInfo.money;
            // Health starts full; TotalHealth stays fixed and is the base for the star percentage
            // in Victory.
            data.CurrentHealth = data.TotalHealth = mapInfo.health;
            Config.Instance.LineCount = mapInfo.lineCount;

            CanvasController.Current.InitGame();
            Loading.Instance.HideLoading();
            Singleton<PlatformEvent>.Instance.analyticViewname = KeyAnalytics.VIEW_GAMEPLAY;
            Singleton<PlatformEvent>.Instance.analyticView.Invoke();
            // The button for wave 0 is shown at once, with the flying warning only if that wave
            // holds air enemies.
            ShowStartWaveButton(SpawnEnemy.Current.IsFlyEnemyInWave(0));
        }

        void Update()
        {
            CanvasController.Current.SetWaveMessage();
            CanvasController.Current.SetHealthMessage();
            CanvasController.Current.SetMoneyMessage();
            airCraftText.text = GameData.Instance.PercentAirCraft + "%";

            // After the end, labels keep refreshing, but the weapon stops charging and Victory
            // cannot fire a second time.
            if (GameData.Instance.IsGameOver)
            {
                return;
            }

            UpdateAirCraft();

            if (GameData.Instance.IsLastEnemy && GameData.Instance.listActiveEnemy.Count == 0)
            {
                Victory();
            }
        }

        public void ShowStartWaveButton(bool flyingNext)
        {
            startWaveButton.SetActive(true);
            flyingWarning.SetActive(flyingNext);
        }

        /// <summary>
        /// Start-wave button's onClick.
        /// </summary>
        public void StartNextWave()
        {
            GameData data = GameData.Instance;
            // StartWave gets the zero-based index before the increment, so the event label is
            // one-based: the first click starts wave 0 and sends "Wave 1".
            SpawnEnemy.Current.StartWave(data.CurrentWave);
            data.CurrentWave++;
            data.isGameStarted = true;
            SendEvent(KeyAnalytics.ACTI_NEXT_WAVE, "Wave " + data.CurrentWave);
            startWaveButton.SetActive(false);
        }

        public void DecreaseHealth(int health)
        {
            GameData data = GameData.Instance;
            if (data.IsGameOver)
            {
                return;
            }

            data.CurrentHealth -= health;
            // Health is clamped at 0 so the label never shows a negative value, and a defeat earns
            // no stars.
            if (data.CurrentHealth <= 0)
            {
                data.CurrentHealth = 0;
                EndGame(BattleStatus.Defeat, 0);
            }
        }

        void Victory()
        {
            GameData data = GameData.Instance;
            // Remaining health becomes an integer percent, e.g. 15 of 20 gives 75, which
            // StarParameter turns into stars for the battle level.
            int stars = StarParameter.Instance.GetStar((int)data.BattleLevel, data.CurrentHealth * 100 / data.TotalHealth);
            // Saving also opens the next map.
            UserData.Instance.SetMapStatus(data.MapID, stars);
            data.IsVictory = true;
            EndGame(BattleStatus.Victory, stars);
        }

        void EndGame(BattleStatus status, int stars)
        {
            // Set first, so later DecreaseHealth calls and this object's Update stop acting on a
            // finished battle.
            GameData.Instance.IsGameOver = true;
            Singleton<GameServiceManager>.Instance.HandleKillEnemyCount();
            CanvasController.Current.endGamePupupController.Init(status, stars);
        }

        /// <summary>
        /// Charges while a wave runs; once armed, the next tap drops the rockets there.
        /// </summary>
        void UpdateAirCraft()
        {
            GameData data = GameData.Instance;
            if (data.isGameStarted && data.PercentAirCraft < 100)
            {
                // Time.deltaTime follows the time scale, so at speed x2 the charge fills twice as
                // fast in real time and not at all while paused; with 30 seconds, each second adds
                // about 3.33 percent.
                airCraftCharge += Time.deltaTime * 100 / airCraftChargeTime;
                data.PercentAirCraft = Mathf.Min(100, (int)airCraftCharge);
            }

            if (data.IsMovingSpecialWeapon && Input.GetMouseButtonUp(0))
            {
                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                point.z = 0;
                SpawnExplosion.Current.GetAirCraftRocketExplosion().transform.position = point;
                foreach (EnemyController enemy in data.listActiveEnemy)
                {
                    // Only ground enemies within airCraftRadius of the tap are hit; air enemies
                    // are skipped.
                    if (!enemy.IsAir && Vector2.Distance(enemy.transform.position, point) <= airCraftRadius)
                    {
                        enemy.DecreaseHealth(airCraftDamage);
                    }
                }
                // Disarms the weapon and empties the charge, so it must charge again from 0 before
                // the next strike.
                data.IsMovingSpecialWeapon = false;
                data.PercentAirCraft = 0;
                airCraftCharge = 0;
            }
        }

        /// <summary>
        /// Weapon button's onClick: arms the weapon when fully charged.
        /// </summary>
        public void OnClickWeapon()
        {
            if (GameData.Instance.PercentAirCraft >= 100)
            {
                GameData.Instance.IsMovingSpecialWeapon = true;
            }
        }

        public void Pause()
        {
            GameData.Instance.IsPause = true;
            // A time scale of 0 stops scaled time, which also halts the weapon charge and
            // WaitForSeconds coroutines.
            Time.timeScale = 0;
        }

        public void Resume()
        {
            GameData.Instance.IsPause = false;
            Time.timeScale = GameData.Instance.Speed;
            SendEvent(KeyAnalytics.ACTI_RESUME, "Wave " + GameData.Instance.CurrentWave);
        }

        public void Restart()
        {
            SendEvent(KeyAnalytics.ACTI_RESTART, "Wave " + GameData.Instance.CurrentWave);
            // Set first: towers returned to the pool during a restart also drop their links.
            GameData.Instance.isRestart = true;
            SpawnEnemy.Current.Reload();
            SpawnTower.Current.Reload();
            SpawnBullet.Current.Reload();
            PoolFilled.Current.Reload();
            SingletonMonoBehaviour<SpawnBulletExplosionController>.Instance.Reload();
            GameApplication.Instance.ReloadCurrentScene();
        }

        public void BackToWorldMap()
        {
            SendEvent(KeyAnalytics.ACTI_QUIT_GAME, "Wave " + GameData.Instance.CurrentWave);
            StartCoroutine(GameApplication.Instance.IELoadScene("worldmap"));
        }

        /// <summary>
        /// Sends a gameplay analytics event.
        /// </summary>
        public static void SendEvent(string action, string label)
        {
            // The fields are set before Invoke, so listeners read this event's category, action
            // and label.
            Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_GAMEPLAY;
            Singleton<PlatformEvent>.Instance.analyticActionName = action;
            Singleton<PlatformEvent>.Instance.analyticLabelName = label;
            Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
        }
    }
}
