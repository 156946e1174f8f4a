using System.Collections.Generic;
using DG.Tweening;
using Gameplay;
using Parameter;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The battle ("gameplay") as its scene file would load it: the kept services, the roads, the
    /// pools, the HUD with the tower bar and popups, the rewarded-video gift box, music and the
    /// tutorial hint.
    /// </summary>
    public static class BattleScene
    {
        /// <summary>
        /// The roads of both gates, from the left edge of a map 16 x 9 units to the right: x, y of
        /// the start and of each waypoint.
        /// </summary>
        private static readonly float[][] roads =
        {
            new[] { -9f, 2.5f, -3f, 2.5f, 0f, 0.5f, 9f, 0.5f },
            new[] { -9f, -2.5f, -3f, -2.5f, 0f, -0.5f, 9f, -0.5f }
        };

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static GameObject settings, endGame;
        private static List<BulletExplosionController> explosions;
        private static List<EffectsController> effects;
        private static EffectsController enemyExplosion;

        public static void Build()
        {
            if (settings == null)
            {
                BuildPrefabs();
            }
            // Creation order is Start order: analytics listens before the battle sends its view.
            Root<AnalyticsManager>("Analytics");
            Root<PlayGamesServices>("Play Games");
            Root<InAppPurchaseManager>("Billing");
            Loading loading = Root<Loading>("Loading");
            Kit.Set(loading, "loadingScreen", Label("Loading screen", loading.transform, "Loading...").gameObject);
            Kit.Blank(Root<UISoundManager>("UI sounds"));
            Camera camera = Root<Camera>("Main Camera");
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.gameObject.AddComponent<CameraController>();

            LineManager lines = Root<LineManager>("Roads");
            foreach (float[] road in roads)
            {
                LineManager.Gate gate = new LineManager.Gate();
                for (int i = 0; i < 3; i++)
                {
                    // The lines of a gate run side by side, a little apart.
                    float dy = (i - 1) * 0.3f;
                    DOTweenPath path = Kit.Node<DOTweenPath>("Gate " + lines.gates.Count + " line " + i, lines.transform, road[0], road[1] + dy);
                    for (int p = 2; p < road.Length; p += 2)
                    {
                        path.wps.Add(new Vector3(road[p], road[p + 1] + dy, 0f));
                    }
                    gate.lines.Add(path.gameObject);
                }
                lines.gates.Add(gate);
            }

            Root<SpawnEnemy>("Enemies");
            Root<SpawnTower>("Towers");
            Root<SpawnBullet>("Bullets");
            Root<SpawnExplosion>("Explosions");
            PoolFilled buildBars = Root<PoolFilled>("Build bars");
            buildBars.builTowerFilled = Kit.Blank(Kit.Node<BuildTowerFilled>("Build bar", buildBars.transform));
            Root<SpawnBulletExplosionController>("Bullet explosions").effectExplosionsFrefab.AddRange(explosions);
            Kit.Set(Root<EffectSpawner>("Effects"), "effectPrefabs", new List<EffectsController>(effects));
            Root<SpawnEnemyExplosionController>("Enemy explosions").explosionPrefab = enemyExplosion;
            ListTowerIconController icons = Root<ListTowerIconController>("Tower icons");
            for (int id = 0; id < TowerParameter.Instance.GetNumberOfTower(); id++)
            {
                icons.listIconSprite.Add(Sprite.Create());
            }
            Kit.Blank(Root<EnemySoundManager>("Enemy sounds"));

            GameplayManager battle = Root<GameplayManager>("Battle");
            TowerRangeController range = Kit.Node<TowerRangeController>("Tower range", battle.transform, -10f, 10f);
            range.rangeAttackMax = Kit.Node<RangeCircleController>("Range max", range.transform).gameObject;
            range.rangeAttackMin = Kit.Node<RangeCircleController>("Range min", range.transform).gameObject;
            range.rangeAttackMax.AddComponent<SpriteRenderer>();
            range.rangeAttackMin.AddComponent<SpriteRenderer>();
            battle.towerRange = range.gameObject;

            CanvasController canvas = Root<CanvasController>("Canvas");
            Transform c = canvas.transform;
            canvas.missonMessage = Label("Mission", c, "");
            canvas.waveMessage = Label("Wave", c, "");
            canvas.moneyMessage = Label("Money", c, "");
            canvas.heathMessage = Label("Health", c, "");
            Button startWave = Button("Start wave", c, battle.StartNextWave);
            Kit.Set(battle, "startWaveButton", startWave.gameObject);
            Kit.Set(battle, "flyingWarning", Label("Flying warning", startWave.transform, "Flying enemies next!").gameObject);
            Kit.Set(battle, "airCraftText", Button("Weapon", c, battle.OnClickWeapon).gameObject.AddComponent<Text>());
            canvas.pauseButtonController = Kit.Node<PauseButtonController>("Pause", c);
            canvas.speedButtonController = Kit.Node<SpeedButtonController>("Speed", c);
            Kit.Set(canvas.speedButtonController, "speedText", AddText(canvas.speedButtonController.gameObject, "X1"));
            Kit.Set(canvas, "prefabSetting", settings);
            Kit.Set(canvas, "prefabEndgame", endGame);
            canvas.uiTest = Kit.Node<UITestGroup>("UI test", c);

            // The tower bar waits below the screen until the battle moves it in.
            canvas.groupChooseController = Kit.Node<GroupChooseController>("Tower bar", c, 0f, -6f);
            Kit.Set(canvas.groupChooseController, "shownPosition", new Vector3(0f, -4.5f, 0f));
            GroupChooseTowerController slots = canvas.groupChooseController.gameObject.AddComponent<GroupChooseTowerController>();
            for (int i = 1; i <= 8; i++)
            {
                TowerChooseController slot = Kit.Node<TowerChooseController>("Tower bar " + i, slots.transform, i - 4.5f, 0f);
                Kit.Set(slot, "priceText", slot.gameObject.AddComponent<Text>());
                slots.lstTowerChooseController.Add(Kit.Blank(slot));
            }
            canvas.upgradeTowerPopupController = TowerPopup(c);
            Kit.Blank(canvas);

            UnityAdsMannager ads = Root<UnityAdsMannager>("Ads");
            ads.giftBox = Button("Gift box", ads.transform, ads.OnClickGiftBox);
            ads.giftBox.gameObject.SetActive(false);
            ads.videoPopUp = Kit.Node<Image>("Video popup", ads.transform);
            Transform video = ads.videoPopUp.transform;
            Transform money = Button("Get money", video, () => ads.ShowAds(1)).transform;
            ads.getMoneyEnable = State("Money reward", money, "+" + UnityAdsMannager.MONEY_REWARD + " money");
            ads.getMoneyDisable = State("Money reward", money, "money taken");
            Transform lives = Button("Get lives", video, () => ads.ShowAds(2)).transform;
            ads.getLifeEnable = State("Lives reward", lives, "+" + UnityAdsMannager.LIFE_REWARD + " lives");
            ads.getLifeDisable = State("Lives reward", lives, "lives taken");
            Button("Close video", video, ads.ClosePopup);
            video.gameObject.SetActive(false);

            GameplayBackgroundMusic music = Root<GameplayBackgroundMusic>("Music");
            // The battle music follows the map's area (one theme per area).
            music.mapTheme = (MapTheme)WorldMapParameter.Instance.GetAreaId(GameData.Instance.MapID);
            music.audioSources = new AudioSource[4];
            for (int i = 0; i < music.audioSources.Length; i++)
            {
                music.audioSources[i] = Kit.Node<AudioSource>((MapTheme)i + " music", music.transform);
            }

            TutorialManager tutorial = Root<TutorialManager>("Tutorial");
            tutorial.startWaveMessage = Label("Tutorial text", tutorial.transform, "").gameObject;
            tutorial.arrow = Kit.Node("Arrow", tutorial.transform);
            tutorial.arrow.SetActive(false);

            Kit.Activate(roots.ToArray());
            roots.Clear();
        }

        /// <summary>
        /// A root of the scene, activated with the others once all are filled in.
        /// </summary>
        private static T Root<T>(string name) where T : Component
        {
            T component = Kit.Node<T>(name);
            roots.Add(component.gameObject);
            return component;
        }

        /// <summary>
        /// The popup of a tapped tower: its stats, upgrade, sell, hellfire, and the info panel.
        /// </summary>
        private static UpgradeTowerPopupController TowerPopup(Transform parent)
        {
            UpgradeTowerPopupController popup = Kit.Node<UpgradeTowerPopupController>("Tower popup", parent);
            Transform p = popup.transform;
            Kit.Set(popup, "towerName", Label("Tower name", p, ""));
            Kit.Set(popup, "towerLevel", Label("Level", p, ""));
            Kit.Set(popup, "towerDamage", Label("Damage", p, ""));
            Kit.Set(popup, "towerRange", Label("Range", p, ""));
            Kit.Set(popup, "towerReload", Label("Reload", p, ""));
            Kit.Set(popup, "hellfireReload", Label("Hellfire in", p, ""));
            UpgradeButtonController upgrade = Kit.Node<UpgradeButtonController>("Upgrade", p);
            Kit.Set(upgrade, "priceText", upgrade.gameObject.AddComponent<Text>());
            Kit.Set(popup, "upgradeButtonController", upgrade);
            Kit.Set(popup, "sellText", AddText(Kit.Node<SellButtonController>("Sell", p).gameObject, ""));
            HellfireButtonController hellfire = Kit.Node<HellfireButtonController>("Hellfire", p);
            hellfire.gameObject.AddComponent<Image>();
            Kit.Set(hellfire, "buttonLabel", AddText(hellfire.gameObject, "Hellfire"));
            Kit.Set(popup, "hellfireButtonController", hellfire);
            Button("Info", p, popup.OnClickInforButton);
            TowerInformationPopupController info = Kit.Node<TowerInformationPopupController>("Info popup", p);
            Kit.Set(popup, "decreptionText", Label("Description", info.transform, ""));
            Kit.Set(popup, "towerInformationPopupController", info);
            info.gameObject.SetActive(false);
            Kit.Blank(popup);
            popup.gameObject.SetActive(false);
            return popup;
        }

        private static void BuildPrefabs()
        {
            SettingPopupController setting = WorldMapScene.SettingsPopup(out settings);
            WorldMapScene.Button("Resume", settings.transform, setting.OnClickResume);
            WorldMapScene.Button("Restart", settings.transform, setting.OnClickRestart);
            WorldMapScene.Button("Quit", settings.transform, setting.OnClickQuit);

            EndGamePupupController end = Kit.Popup<EndGamePupupController>("End popup", out endGame);
            Kit.Set(end, "title", Label("Result", endGame.transform, ""));
            GameObject[] stars = new GameObject[5];
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = Label("star", endGame.transform, "*").gameObject;
            }
            Kit.Set(end, "stars", stars);
            Button("Play again", endGame.transform, end.OnClickRestart);
            Button("Back to map", endGame.transform, end.OnClickWorldMap);

            // One bullet explosion per tower id, in id order.
            explosions = new List<BulletExplosionController>();
            for (int id = 0; id < TowerParameter.Instance.GetNumberOfTower(); id++)
            {
                BulletExplosionController explosion = Effect<BulletExplosionController>("Bullet explosion " + id, EffectKey.None, 0f);
                explosion.id = id;
                ParticleSystem particles = explosion.gameObject.AddComponent<ParticleSystem>();
                particles.duration = 0.3f;
                particles.startLifetime = 0.3f;
                explosions.Add(explosion);
            }
            effects = new List<EffectsController>
            {
                Effect<EffectsController>("Car smoke", EffectKey.ExplosionEnemy2, 1f),
                Effect<EffectsController>("Stain", EffectKey.Smudge1, 3f),
                Effect<CareTiresController>("Tyre marks", EffectKey.CarTires, 0f)
            };
            enemyExplosion = Effect<EffectsController>("Enemy explosion", EffectKey.None, 0.5f);
        }

        private static T Effect<T>(string name, EffectKey key, float timeLife) where T : EffectsController
        {
            T effect = EngineLoop.NewPrefab(name).AddComponent<T>();
            effect.key = key;
            effect.timeLife = timeLife;
            return effect;
        }

        private static Text Label(string name, Transform parent, string text)
        {
            return AddText(Kit.Node(name, parent), text);
        }

        private static Text AddText(GameObject go, string text)
        {
            Text label = go.AddComponent<Text>();
            label.text = text;
            return label;
        }

        private static Image State(string name, Transform parent, string text)
        {
            Image image = Kit.Node<Image>(name, parent);
            AddText(image.gameObject, text);
            return image;
        }

        private static Button Button(string name, Transform parent, UnityAction onClick)
        {
            Button button = Kit.Node<Button>(name, parent);
            button.onClick.AddListener(onClick);
            return button;
        }
    }
}
