/*
 * Plays the gameplay scene end to end. Each test loads a battle with StartBattle, drives it with
 * clicks, taps and direct calls on game objects, and advances time with Run. It then asserts on
 * HUD text, on the active enemy and tower lists, and on fields read by name through Kit. The
 * helpers build on one another: Build clicks a tower-bar slot, taps the map and waits out the
 * build. WaitFor polls until an enemy id spawns, and WinLettingTwoEnemiesThrough plays whole waves
 * to the end. Because the class is IDisposable, xUnit calls Dispose after every test, so a test
 * that only runs frames still fails on any engine exception.
 */
using System.Collections.Generic;
using System.Linq;
using Data;
using DG.Tweening;
using Example;
using Gameplay;
using Middle;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The battle as the start builds it, run frame by frame. Map 1's road from gate 0 runs along
    /// y = 2.5 from x = -9 to -3, then down to y = 0.5 and on to x = 9.
    /// </summary>
    public class BattleTests : GameTest, System.IDisposable
    {
        /// <summary>
        /// xUnit runs each test on a fresh instance and calls this after it, so any exception the
        /// engine loop caught during the test fails it here, even when every assertion passed.
        /// </summary>
        public void Dispose()
        {
            Assert.Empty(EngineLoop.Exceptions);
        }

        /// <summary>
        /// This is the live list, not a copy: it changes as frames run, so any loop that kills
        /// enemies must copy it first.
        /// </summary>
        private static List<EnemyController> Enemies
        {
            get { return GameData.Instance.listActiveEnemy; }
        }

        /// <summary>
        /// Hands over map, difficulty and towers as the world map does, and loads the battle.
        /// </summary>
        private static void StartBattle(int map = 0, BattleLevel level = BattleLevel.Normal)
        {
            // Slot 0 is read first, so the battle starts from a new slot's state. Tower ids 0 to 7
            // are the ones a new slot has unlocked, as DataTests checks.
            ReadWriteData.Instance.ReadSlotData(0);
            GameData.Instance.MapID = map;
            GameData.Instance.BattleLevel = level;
            GameData.Instance.towerIdsSelected = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 };
            Load(Scenes.Gameplay);
        }

        private static void Run(float seconds)
        {
            // The engine advances in steps of 1/20 s, so Run(3f) is 60 frames and Run(0.05f) is a
            // single one.
            EngineLoop.Run(seconds, 1f / 20f);
        }

        /// <summary>
        /// Buys the tower of a tower-bar slot, places it and waits for the build.
        /// </summary>
        private static TowerController Build(int slot, float x, float y)
        {
            // Click and Tap each run 0.5 s of frames, so the build has the tap's 0.5 s plus the
            // second below to finish. The result is simply the last active tower: if the purchase
            // was refused, that is an older tower, or Last throws on an empty list.
            Click("Tower bar " + slot);
            Tap(x, y);
            Run(1f);
            return GameData.Instance.listActiveTower.Last();
        }

        /// <summary>
        /// Runs until the enemy of that id is on the map.
        /// </summary>
        private static EnemyController WaitFor(int id)
        {
            // Polls for at most 400 frames of 0.05 s, that is 20 s. If the id never appears, First
            // throws InvalidOperationException rather than returning null.
            for (int i = 0; i < 400 && !Enemies.Any(e => e.enemy.id == id); i++)
            {
                Run(0.05f);
            }
            return Enemies.First(e => e.enemy.id == id);
        }

        /// <summary>
        /// Towers stand in for the player here: every enemy but the first two dies at once.
        /// </summary>
        private static void WinLettingTwoEnemiesThrough()
        {
            // Runs at most 2000 frames of 0.05 s, that is 100 s, and stops as soon as the game is
            // over.
            for (int i = 0; i < 2000 && !GameData.Instance.IsGameOver; i++)
            {
                if (Shown("Start wave"))
                {
                    // Input.Click is called directly rather than Click, so each pass of the loop
                    // stays a single 0.05 s frame.
                    Input.Click("Start wave");
                }
                // Enemies whose names end in _0 or _1 are spared and walk to the end. ToList
                // copies the list because the others leave the active list as they die.
                foreach (EnemyController enemy in Enemies.Where(e => !e.name.EndsWith("_0") && !e.name.EndsWith("_1")).ToList())
                {
                    enemy.DecreaseHealth(10000);
                }
                Run(0.05f);
            }
            // The frames after game over still run before the caller reads the result.
            Run(0.1f);
        }

        private static bool Shown(string name)
        {
            // Something counts as shown only when GameObject.Find returns an object by that name.
            return GameObject.Find(name) != null;
        }

        [Fact]
        public void BattleStartsWithTheMapsHudAndTheChosenTowers()
        {
            StartBattle();
            Assert.Equal("Mission 1", TextOf("Mission"));
            Assert.Equal("WAVE 0/3", TextOf("Wave"));
            Assert.Equal("200", TextOf("Money"));
            Assert.Equal("20/20", TextOf("Health"));
            Assert.Equal("100", TextOf("Tower bar 3"));
            // The comparison is to one decimal place, so the bar's local y must round to -4.5.
            Assert.Equal(-4.5f, GameObject.Find("Tower bar").transform.localPosition.y, 1);
            // The first wave holds drones, so its button warns of flying enemies too.
            Assert.True(Shown("Start wave") && Shown("Flying warning"));
            // Loading the scene must have logged a Gameplay view.
            Assert.Contains("Gameplay", AndroidGoogleAnalytics.Instance.Views);
        }

        [Fact]
        public void WavesSpawnWalkAndCostHealthAtTheEnd()
        {
            StartBattle();
            Click("Start wave");
            // The counter shows the started wave out of the map's three, and the button is hidden
            // until the wave is out.
            Assert.Equal("WAVE 1/3", TextOf("Wave"));
            Assert.False(Shown("Start wave"));
            Run(3f);
            // Three seconds in, the first wave's enemies are listed in spawn order: ids 1, 5 and
            // 5.
            Assert.Equal(new[] { 1, 5, 5 }, Enemies.Select(e => e.enemy.id));
            // The road ends at x = 9, so the first enemy spawned, which has walked furthest, has
            // the larger x.
            Assert.True(Enemies[0].transform.position.x > Enemies[2].transform.position.x);
            // Wave 2 holds a drone, so the next-wave button warns of flying enemies.
            Assert.True(Shown("Start wave") && Shown("Flying warning"));
            // By 14 s into the wave, an enemy has reached the end and 1 of the 20 health is gone.
            Run(11f);
            Assert.Equal("19/20", TextOf("Health"));
        }

        [Fact]
        public void BuildingPaysShowsTheBuildBarAndIsDeniedWithoutMoney()
        {
            StartBattle();
            Click("Tower bar 2");
            // The tap places the tower at once, and 90 comes off the 200 before the build
            // finishes.
            Tap(-5f, 1.2f);
            TowerController cannon = GameData.Instance.listActiveTower.Single();
            Assert.Equal("110", TextOf("Money"));
            Assert.Equal(new Vector3(-5f, 1.2f, 0f), cannon.transform.position);
            Transform bar = PoolFilled.Current.builTowerFilled.transform.GetChild(0);
            // Half a second into the build, the bar's child is scaled between 0.3 and 0.7.
            Assert.InRange(bar.localScale.x, 0.3f, 0.7f);
            Run(1f);
            // After the build, the bar is parked at x = -2000, away from the map.
            Assert.Equal(-2000f, bar.parent.position.x);

            Click("Tower bar 6");
            // Slot 6 costs more than the 110 left, so this tap is refused: the money, the active
            // list and the active TowerController objects stay as they were.
            Tap(-3f, 1.2f);
            Assert.Equal("110", TextOf("Money"));
            Assert.Single(GameData.Instance.listActiveTower);
            Assert.Single(Object.FindObjectsOfType<TowerController>(), t => t.gameObject.activeInHierarchy);
            // The denied tower went back to the pool, which drops it a minute later.
            Run(61f);
            // After 61 s, the pool's tempList holds only the cannon's object.
            Assert.Equal(new[] { cannon.gameObject }, SpawnTower.Current.tempList);
        }

        [Fact]
        public void TowersTurnFireAndKillEnemiesForMoneyAndKillCount()
        {
            StartBattle();
            TowerController gun = Build(1, -6f, 1.2f);
            Click("Start wave");
            EnemyController bike = WaitFor(1);
            Run(1.5f);
            // A non-zero z angle shows that the gun has turned toward a target.
            Assert.NotEqual(0f, gun.gun.eulerAngles.z);
            Assert.False(bike.gameObject.activeSelf);
            Run(5f);
            Assert.Empty(Enemies);
            // The start money of 200, minus 70 for the gun, plus kill rewards of 6, 8 and 8 for
            // wave 1's three enemies, gives 152.
            Assert.Equal((200 - 70 + 6 + 8 + 8).ToString(), TextOf("Money"));
            Assert.Equal(3, Singleton<GameServiceManager>.Instance.KillEnemyCount);
            // A soldier on gate 1, out of the gun's reach, destroyed: the tower drops it from the list.
            GameData.Instance.SetEnemyData(3, 0, 0, 0, 1);
            GameData.Instance.CurrentWave = 3;
            Click("Start wave");
            // Destroying the enemy skips the death path, yet half a second later no enemy may
            // remain in the active list.
            Object.Destroy(WaitFor(0).gameObject);
            Run(0.5f);
            Assert.Empty(Enemies);
        }

        [Fact]
        public void FrostShellsHurtAndSlowEveryEnemyAroundTheHit()
        {
            StartBattle();
            // A pair of soldiers side by side, as a wave of the table would send them.
            GameData.Instance.SetEnemyData(3, 0, 0, 0, 0);
            GameData.Instance.SetEnemyData(3, 1, 0, 0, 0);
            GameData.Instance.CurrentWave = 3;
            Build(4, -6f, 1.2f);
            Click("Start wave");
            Run(2f);
            Assert.Equal(2, Enemies.Count);
            Assert.All(Enemies, e => Assert.True(Kit.Get<int>(e, "currentHealth") < 60));
            // A slowPercent of 60 comes with a tween timeScale below 1; in the last test, 40 gives
            // exactly 0.4.
            Assert.All(Enemies, e => Assert.Equal(60, Kit.Get<int>(e, "slowPercent")));
            Assert.All(Enemies, e => Assert.True(Kit.Get<Tween>(e, "tween").timeScale < 1f));
        }

        [Fact]
        public void BeamsBurnGroundAndAirTargets()
        {
            StartBattle();
            TowerController laser = Build(5, -6f, 1.2f);
            LazeController beam = laser.GetComponentInChildren<LazeController>();
            // The end effect is optional.
            Kit.Set(beam, "effectEnd", null);
            Click("Start wave");
            EnemyController drone = WaitFor(5);
            Run(1f);
            // A second after the drone arrives, the beam is running and its LineRenderer's second
            // point sits on the target.
            Assert.True(beam.isRunning);
            Assert.Equal(beam.target.transform.position, beam.GetComponent<LineRenderer>().GetPosition(1));
            // The drone is either hurt below 50 health or already dead and inactive.
            Assert.True(Kit.Get<int>(drone, "currentHealth") < 50 || !drone.gameObject.activeSelf);
            // An empty animation slot is passed over as targets come and go.
            Kit.Set(laser.GetComponent<TowerAttackController>(), "animationsAttack", new[] { null, beam.gameObject });
            // Five more seconds with the null slot must pass without an engine exception, which
            // Dispose checks.
            Run(5f);
        }

        [Fact]
        public void RadarLinksNearbyTowersForBonusDamage()
        {
            StartBattle();
            GameData.Instance.Money = 1000;
            TowerController cannon = Build(2, -5f, 1.2f);
            Build(6, -4f, 0f);
            Run(0.2f);
            Assert.Equal(33, cannon.GetFinalDamage());
            Assert.True(cannon.lineTowerConnectionController.gameObject.activeSelf);
            Tap(-5f, 1.2f);
            Assert.Equal("33", TextOf("Damage"));
            // The radar's hellfire doubles its own bonus: 15% at level 2, 30% while it burns.
            Tap(0f, -3f);
            Tap(-4f, 0f);
            Click("Upgrade");
            Run(22f);
            Tap(-4f, 0f);
            Click("Hellfire");
            Assert.Equal(39, cannon.GetFinalDamage());
        }

        [Fact]
        public void TargetsFollowTheAirAndGroundRules()
        {
            StartBattle();
            TowerController missiles = Build(3, -6f, 1.2f);
            TowerController cannon = Build(2, -6f, 3.2f);
            Click("Start wave");
            EnemyController bike = WaitFor(1);
            Run(0.5f);
            // The ground bike is a target for the cannon but not for the missiles; below, the
            // drone is the reverse.
            Assert.Contains(bike, cannon.targets);
            Assert.Empty(missiles.targets);
            EnemyController drone = WaitFor(5);
            Run(1f);
            Assert.Contains(drone, missiles.targets);
            Assert.DoesNotContain(drone, cannon.targets);
            // Curved volleys launch their side missiles from one pair of side barrels.
            Kit.Set(missiles.GetComponent<TowerAttackController>(), "bulletMoveCurve", true);
            Run(4f);
            // Four seconds of curved volleys must leave exactly one GunBarrelLeft under the tower,
            // not one per volley.
            Assert.Single(missiles.GetComponentsInChildren<Transform>(), t => t.name == "GunBarrelLeft");
        }

        [Fact]
        public void TowerPopupShowsStatsAndSellsForTheRefund()
        {
            StartBattle();
            Build(2, -5f, 1.2f);
            Tap(-5f, 1.2f);
            Assert.Equal("Cannon", TextOf("Tower name"));
            Assert.Equal("1/5", TextOf("Level"));
            Assert.Equal("30", TextOf("Damage"));
            Assert.Equal("240", TextOf("Range"));
            Assert.Equal("1.5 s", TextOf("Reload"));
            // The sale offers 54 of the 90 paid, so selling below raises the 110 left to 164.
            Assert.Equal("Sell 54", TextOf("Sell"));
            Click("Info");
            Assert.Equal("Heavy shells that hurt a small area", TextOf("Description"));
            Click("Sell");
            Assert.Equal("164", TextOf("Money"));
            // Selling also closes the popup and takes the tower off the active list.
            Assert.False(Shown("Tower popup"));
            Assert.Empty(GameData.Instance.listActiveTower);
        }

        [Fact]
        public void UpgradeIsOfferedWithTheMoneyRefusedWithoutAndEndsAtMax()
        {
            StartBattle();
            Build(2, -5f, 1.2f);
            Tap(-5f, 1.2f);
            // Full alpha marks an upgrade that the money covers.
            Assert.Equal(1f, GameObject.Find("Upgrade").GetComponent<UnityEngine.UI.Text>().color.a);
            Click("Upgrade");
            Run(1.5f);
            Tap(-5f, 1.2f);
            Assert.Equal("2/5", TextOf("Level"));
            // Level 2 cost 70, taking the money from 110 to 40.
            Assert.Equal("40", TextOf("Money"));
            // With 40 left, the next upgrade is unaffordable, so the label is dimmed to 0.4 and
            // the click below leaves the level at 2.
            Assert.Equal(0.4f, GameObject.Find("Upgrade").GetComponent<UnityEngine.UI.Text>().color.a);
            Click("Upgrade");
            Assert.Equal("2/5", TextOf("Level"));
            GameData.Instance.Money = 1000;
            Run(0.1f);
            // Each pass upgrades, waits 2.5 s and taps the tower to reopen the popup, so the loop
            // ends at level 5.
            for (int level = 3; level <= 5; level++)
            {
                Click("Upgrade");
                Run(2.5f);
                Tap(-5f, 1.2f);
            }
            Assert.Equal("5/5", TextOf("Level"));
            // At the top level, the upgrade label reads MAX.
            Assert.Equal("MAX", TextOf("Upgrade"));
        }

        [Fact]
        public void HellfireWaitsForItsCooldown()
        {
            StartBattle();
            Build(2, -5f, 1.2f);
            Tap(-5f, 1.2f);
            // At level 1 no hellfire is offered, so the readout shows ---.
            Assert.Equal("---", TextOf("Hellfire in"));
            Click("Upgrade");
            Run(2f);
            Tap(-5f, 1.2f);
            // At level 2 the cooldown starts at 18s, and clicking Hellfire before then leaves the
            // damage at level 2's 40.
            Assert.Equal("18s", TextOf("Hellfire in"));
            Click("Hellfire");
            Assert.Equal("40", TextOf("Damage"));
            Run(18f);
            Assert.True(Shown("hellfire"));
            // After 18 s the object named hellfire is shown, and the readout is back to ---.
            Assert.Equal("---", TextOf("Hellfire in"));
            Click("Hellfire");
            Tap(-5f, 1.2f);
            // Once ready, hellfire doubles the damage (40 × 2 = 80), and the hellfire object reads
            // burning.
            Assert.Equal("80", TextOf("Damage"));
            Assert.Equal("burning", TextOf("hellfire"));
        }

        [Fact]
        public void PauseResumeSpeedSettingsRestartAndBack()
        {
            StartBattle();
            Click("Pause");
            // Pausing sets timeScale to 0, and Resume sets it back to 1.
            Assert.Equal(0f, Time.timeScale);
            Click("Sound");
            Assert.False(Config.Instance.Sound);
            Assert.Equal("off", TextOf("Sound is"));
            Click("Resume");
            Assert.Equal(1f, Time.timeScale);
            Click("Speed");
            Assert.Equal("X2", TextOf("Speed"));
            Assert.Equal(2f, Time.timeScale);
            // A tower is built at X2 speed, and Restart must clear it and reset the money to the
            // map's 200.
            Build(1, -5f, 1.2f);
            Click("Pause");
            Click("Restart");
            Run(1f);
            Assert.Equal("200", TextOf("Money"));
            Assert.Empty(GameData.Instance.listActiveTower);
            Click("Pause");
            Click("Quit");
            Run(1f);
            Assert.Equal(Scenes.WorldMap, SceneManager.GetActiveScene().name);
            // Each menu action must have sent an analytics event whose label starts with "GamePlay
            // / action / ".
            foreach (string action in new[] { "Pause", "Resume Game", "Game Speed", "Restart Game", "Quit Game" })
            {
                Assert.Contains(AndroidGoogleAnalytics.Instance.Events, e => e.StartsWith("GamePlay / " + action + " / "));
            }
        }

        [Fact]
        public void VictoryGivesStarsByHealthLeftAndDifficultyAndOpensTheNextMap()
        {
            // On Nightmare, two enemies through cost 2 health, and the 18/20 left scores 4 stars.
            StartBattle(0, BattleLevel.Nightmare);
            Click("Speed");
            WinLettingTwoEnemiesThrough();
            Assert.Equal("18/20", TextOf("Health"));
            Assert.Equal("Victory", TextOf("Result"));
            Assert.Equal(4, GameObject.Find("End popup(Clone)").GetComponentsInChildren<UnityEngine.UI.Text>().Count(t => t.text == "*"));
            // A poorer victory shows its own stars, and the best stays saved.
            GameData.Instance.BattleLevel = BattleLevel.Normal;
            Click("Play again");
            Run(1f);
            WinLettingTwoEnemiesThrough();
            Assert.Equal(3, GameObject.Find("End popup(Clone)").GetComponentsInChildren<UnityEngine.UI.Text>().Count(t => t.text == "*"));
            // After a new run reads the slot again, the saved status is still the 4-star best, and
            // map 1 is open with zero stars.
            NewRun();
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.Equal(MapStatus.FourStar, UserData.Instance.GetMapStatus(0));
            Assert.Equal(MapStatus.ZeroStar, UserData.Instance.GetMapStatus(1));
        }

        [Fact]
        public void ABossThroughCostsTwentyHealthAndLosesTheBattle()
        {
            StartBattle(9);
            GameData.Instance.CurrentWave = 3;
            Click("Speed");
            Click("Start wave");
            WaitFor(8);
            // Runs at most 1000 frames of 0.05 s, stopping once the game is over.
            for (int i = 0; i < 1000 && !GameData.Instance.IsGameOver; i++)
            {
                Run(0.05f);
            }
            Run(0.1f);
            // The boss alone takes all 20 health, so the result is a defeat and no star is shown.
            Assert.Equal("0/20", TextOf("Health"));
            Assert.Equal("Defeat", TextOf("Result"));
            Assert.False(Shown("star"));
            Click("Back to map");
            Run(1f);
            Assert.Equal(Scenes.WorldMap, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void GiftBoxGivesMoneyAndLivesOnceEachForTwoVideosAtMost()
        {
            StartBattle();
            Run(1f);
            Click("Gift box");
            // Opening the box stops time.
            Assert.Equal(0f, Time.timeScale);
            Click("Get money");
            Click("Get money");
            // The two Get money clicks together must leave 450.
            Assert.Equal("450", TextOf("Money"));
            Click("Get lives");
            // Lives can go past the 20 cap, which shows as 25/20.
            Assert.Equal("25/20", TextOf("Health"));
            Run(1f);
            // A second after the lives video, the box is gone and time runs again.
            Assert.False(Shown("Get lives"));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Shown("Gift box"));
        }

        [Fact]
        public void TutorialHintBossShakeAndSoundsFollowTheSettings()
        {
            StartBattle(9);
            Run(6f);
            // Six seconds into map 9, the tutorial text points at the start button.
            Assert.Equal("Tap this button   to start the wave.", TextOf("Tutorial text"));
            EnemySoundManager sounds = Find<EnemySoundManager>();
            GameData.Instance.CurrentWave = 3;
            Click("Start wave");
            EnemyController boss = WaitFor(8);
            // The boss-spawn sound has played once across all its sources.
            Assert.Equal(1, sounds.bossSpawn.Sum(s => s.playCount));
            boss.DecreaseHealth(10000);
            Run(0.5f);
            Assert.True(Find<CameraController>().isShaking);
            // Killing the boss shakes the camera away from its rest at (0, 0, -10).
            Assert.NotEqual(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
            // A second shake while the first runs still leaves the camera where it was.
            Find<CameraController>().ShakeBig();
            Run(2.5f);
            Assert.False(Find<CameraController>().isShaking);
            Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
            Assert.Equal(1, sounds.bossDead.Sum(s => s.playCount));

            Click("Pause");
            Click("Sound");
            Click("Music");
            Click("Resume");
            Assert.Equal(0f, Kit.Get<AudioSource>(Find<GameplayBackgroundMusic>(), "audioSource").volume);
            EnemyController enemy = Enemies.First();
            enemy.DecreaseHealth(10000);
            Run(0.5f);
            // With sound off, killing an enemy plays no death sound.
            Assert.Equal(0, sounds.enemyDead.Sum(s => s.playCount));
            // A rocket explosion taken from the pool sounds again once the sound is back on.
            GameObject boom = SpawnExplosion.Current.GetAirCraftRocketExplosion();
            Run(3.5f);
            Click("Pause");
            Click("Sound");
            Click("Resume");
            // 3.5 s later the pool hands back the same explosion object, and its AudioSource is
            // enabled again now that sound is on.
            Assert.Same(boom, SpawnExplosion.Current.GetAirCraftRocketExplosion());
            Assert.True(boom.GetComponent<AudioSource>().enabled);
        }

        [Fact]
        public void AStrongerSlowReplacesAWeakerOneButNotTheOtherWay()
        {
            StartBattle();
            Click("Start wave");
            EnemyController bike = WaitFor(1);
            // A lower slowPercent is the stronger slow, since 40 gives timeScale 0.4. So 80
            // arriving after 60 is weaker and ignored.
            bike.DecreaseHealth(0, 60, 5000);
            bike.DecreaseHealth(0, 80, 5000);
            Assert.Equal(60, Kit.Get<int>(bike, "slowPercent"));
            // 40 is stronger than 60 and replaces it.
            bike.DecreaseHealth(0, 40, 5000);
            Run(3.5f);
            Assert.Equal(40, Kit.Get<int>(bike, "slowPercent"));
            Assert.Equal(0.4f, Kit.Get<Tween>(bike, "tween").timeScale, 2);
            // Once the slow has run out, a weaker one takes hold.
            Run(2f);
            // 5.5 s after the 40 slow, which was given 5000 as its last argument, it has run out,
            // so the weaker 80 takes hold.
            bike.DecreaseHealth(0, 80, 5000);
            Assert.Equal(80, Kit.Get<int>(bike, "slowPercent"));
        }
    }
}
