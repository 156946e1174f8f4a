/*
 * Drives the world map scene through simulated clicks, the Escape key and timed engine-loop runs,
 * and checks the results on singleton controllers, PlayerPrefs, GameData and the recorded
 * analytics. Each test seeds any saved state in PlayerPrefs before Load, then plays the scene.
 * Tests that check persistence call NewRun between two loads and expect the earlier choice to come
 * back. The private helpers fold repeated steps into one call: seeding stars, reading label text,
 * pressing back and picking a full team.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using Gameplay;
using Middle;
using Parameter;
using UnityEngine;
using UnityEngine.SceneManagement;
using WorldMap;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world map's features, played by clicks and keys in the scene the start builds.
    /// </summary>
    public class WorldMapTests : GameTest
    {
        /// <summary>
        /// Re-reads UIRootController.Instance on every access, so after a second Load it refers to
        /// whatever instance is current at that point.
        /// </summary>
        private static UIRootController Root
        {
            get { return UIRootController.Instance; }
        }

        /// <summary>
        /// Goes through MapLevelGroupManager.Instance on each read, so it sees the selection list
        /// of the current scene.
        /// </summary>
        private static TowerSlectedGroupController Slots
        {
            get { return MapLevelGroupManager.Instance.towerSlectedGroupController; }
        }

        /// <summary>
        /// Saved map statuses: the stars of the first maps, the rest locked.
        /// </summary>
        private static void SaveStars(params int[] stars)
        {
            // Builds exactly 20 entries. Positions past the given stars are stored as "-1", and
            // any arguments beyond 20 are ignored. For example, SaveStars(3, 1, 0) stores "3,1,0"
            // followed by seventeen "-1" entries.
            List<string> status = new List<string>();
            for (int i = 0; i < 20; i++)
            {
                status.Add(i < stars.Length ? stars[i].ToString() : "-1");
            }
            PlayerPrefs.SetString("0_MAP_STATUS", string.Join(",", status));
        }

        /// <summary>
        /// The texts shown on an object and its children.
        /// </summary>
        private static string Shown(string name)
        {
            // GetComponentsInChildren includes the object itself, so its own label counts too. An
            // object with no labels yields "", and a name that matches nothing makes
            // GameObject.Find return null, which throws here.
            List<string> texts = new List<string>();
            foreach (UILabel label in GameObject.Find(name).GetComponentsInChildren<UILabel>())
            {
                texts.Add(label.text);
            }
            return string.Join(" ", texts);
        }

        private static string Price(string item)
        {
            // Returns the text of the label that Kit.Get returns for "itemPrice" on the item's
            // ShopItemController. The tests read this as either a price or "Owned".
            return Kit.Get<UILabel>(GameObject.Find(item).GetComponent<ShopItemController>(), "itemPrice").text;
        }

        private static void Back()
        {
            // Sends a single Escape press, then runs the loop for half a second so the popup stack
            // has reacted before the caller asserts.
            Input.PressKey(KeyCode.Escape);
            EngineLoop.Run(0.5f);
        }

        private static void ChooseTeam()
        {
            // Opens Map 1 first because the tower and weapon buttons belong to its level popup.
            // Towers 0 to 7 fill all eight slots, and weapon 0 completes the team.
            Click("Map 1");
            for (int id = 0; id < 8; id++)
            {
                Click("Tower " + id);
            }
            Click("Weapon 0");
        }

        [Fact]
        public void OpeningShowsSavedStarsLocksMusicAndSendsTheView()
        {
            // The stars 3, 1 and 0 add up to the "4" total. Map 3 has no stars yet but is open, so
            // it shows only its number, while locked Map 4 shows no text.
            SaveStars(3, 1, 0);
            PlayerPrefs.SetInt("MUSIC", 0);
            Load(Scenes.WorldMap);
            Assert.Equal("4", TextOf("Stars"));
            Assert.Equal("* * * 1", Shown("Map 1"));
            Assert.Equal("* 2", Shown("Map 2"));
            Assert.Equal("3", Shown("Map 3"));
            Assert.Equal("", Shown("Map 4"));
            Assert.True(MenuBackgroundMusic.Instance.music.isPlaying);
            // Music saved as 0 leaves the track playing at zero volume instead of stopping it.
            Assert.Equal(0f, MenuBackgroundMusic.Instance.music.volume);
            Assert.Equal(new[] { "Main Menu" }, AndroidGoogleAnalytics.Instance.Views);
        }

        [Fact]
        public void AnOpenMapOpensItsLevelPopupAndALockedMapDoesNothing()
        {
            Load(Scenes.WorldMap);
            // No statuses are saved, so Map 2 is locked and the click opens neither the level
            // popup nor the star notice.
            Click("Map 2");
            Assert.False(Root.isMapLevelExist || Root.isStarNoticePopupExist);
            Click("Map 1");
            Assert.True(Root.mapLevelPopupController.isOpen);
            Assert.Equal("Green Valley", TextOf("Map name"));
            Assert.Equal(BattleLevel.Normal, Root.mapLevelPopupController.battleLevel);
        }

        [Fact]
        public void TheChosenDifficultyIsSavedForTheSlotAndShownNextTime()
        {
            Load(Scenes.WorldMap);
            Click("Map 1");
            Click("Nightmare");
            // Nightmare is stored as 2 under the slot-prefixed key.
            Assert.Equal(2, PlayerPrefs.GetInt("0KEY_BATTLE_LEVEL"));
            NewRun();
            Load(Scenes.WorldMap);
            // Map 2 is still locked, so this click must change nothing before Map 1 reopens the
            // popup with the saved level.
            Click("Map 2");
            Click("Map 1");
            Assert.Equal(BattleLevel.Nightmare, Root.mapLevelPopupController.battleLevel);
            // The selected difficulty's sprite is fully opaque, while the others are drawn at half
            // alpha.
            Assert.Equal(1f, GameObject.Find("Nightmare").GetComponent<UISprite>().color.a);
            Assert.Equal(.5f, GameObject.Find("Normal").GetComponent<UISprite>().color.a);
        }

        [Fact]
        public void EightTowersAndAWeaponEnableStartAndAreRestoredNextTime()
        {
            Load(Scenes.WorldMap);
            Click("Map 1");
            Assert.False(GameObject.Find("Start").GetComponent<UIButton>().enabled);
            ChooseTeam();
            Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 }, Slots.towersIdSelected);
            Assert.True(GameObject.Find("Start").GetComponent<UIButton>().enabled);
            Assert.Equal("Done!", TextOf("Hint"));
            // Tower 8 is not unlocked here, so clicking it leads to the go-to-shop confirmation
            // instead of a slot.
            Click("Tower 8");
            Click("Go to shop");
            Assert.True(Root.shopPopupController.isOpen);

            NewRun();
            Load(Scenes.WorldMap);
            Click("Map 1");
            // Waits two seconds so the saved towers and weapon can be restored into the fresh
            // popup before they are read.
            EngineLoop.Run(2f);
            Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 }, Slots.towersIdSelected);
            Assert.True(MapLevelGroupManager.Instance.specialWeaponSelectedButtonController.GetSelectedStatus());
            // Clicking Slot 3 removes the third entry. Starting from ids 0 to 7, id 2 is dropped,
            // which leaves seven towers, disables Start and brings back the hint.
            Click("Slot 3");
            Assert.Equal(new List<int> { 0, 1, 3, 4, 5, 6, 7 }, Slots.towersIdSelected);
            Assert.False(GameObject.Find("Start").GetComponent<UIButton>().enabled);
            Assert.StartsWith("Select 8 Towers", TextOf("Hint"));
        }

        [Fact]
        public void StartHandsTheChoiceToTheBattleAndLoadsIt()
        {
            Load(Scenes.WorldMap);
            ChooseTeam();
            Click("Hard");
            Click("Start");
            // The last recorded event names map 1 and the Hard level, while GameData stores the
            // same map as MapID 0.
            Assert.Equal("Select Map And Level / Start Game / Map Seclected / 1 / Map Level=Level Hard", AndroidGoogleAnalytics.Instance.Events[AndroidGoogleAnalytics.Instance.Events.Count - 1]);
            Assert.Equal(0, GameData.Instance.MapID);
            Assert.Equal(BattleLevel.Hard, GameData.Instance.BattleLevel);
            Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 }, GameData.Instance.towerIdsSelected);
            Assert.Equal(0, GameData.Instance.WeaponId);
            // The scene switch happens only after the loop runs. The assertion on the line before
            // it still sees the world map.
            EngineLoop.Run(1f);
            Assert.Equal(Scenes.Gameplay, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheShopShowsPricesAndStatsAndAConfirmedPurchaseUnlocks()
        {
            Load(Scenes.WorldMap);
            Click("Shop");
            Assert.Equal("$1.99", Price("Buy tower_8"));
            ShopItemController tesla = GameObject.Find("Buy tower_8").GetComponent<ShopItemController>();
            // A stat bar's fill is the tower's damage percent divided by 100.
            Assert.Equal(TowerParameter.Instance.GetDamagePecent(8) / 100f, Kit.Get<UISprite>(tesla, "progressPercent0").fillAmount);
            Assert.False(GameObject.Find("Buy remove_ads").transform.Find("progressBar0").gameObject.activeSelf);

            // The client is told the product is already paid, so the next click completes the
            // purchase.
            AndroidInAppPurchaseManager.Client.MarkPurchasedForTest(AndroidInAppPurchase.TOWER_8);
            Click("Buy tower_8");
            Assert.Equal("Owned", Price("Buy tower_8"));
            // After tower 8 is bought, remove_ads also reads "Owned", so this purchase marks both
            // items.
            Assert.Equal("Owned", Price("Buy remove_ads"));
            Assert.True(UserData.Instance.GetTowerUnlockStatus(8));

            // Clearing the last message first ensures the assertion sees only the message raised
            // by Restore.
            AndroidMessage.LastMessage = null;
            Click("Restore");
            Assert.Equal("Restore Success", AndroidMessage.LastMessage);
        }

        [Fact]
        public void SettingsAreSavedAndReportedAndCreditsOpen()
        {
            Load(Scenes.WorldMap);
            Click("Settings");
            Assert.Equal("on", TextOf("Sound is"));
            Click("Sound");
            Click("Music");
            Click("Vibration");
            Assert.Equal("off off off", TextOf("Sound is") + " " + TextOf("Music is") + " " + TextOf("Vibration is"));
            // Sound, music and vibration are all checked at once through their sum, which the test
            // expects to be zero after the three toggles.
            Assert.Equal(0, PlayerPrefs.GetInt("SOUND") + PlayerPrefs.GetInt("MUSIC") + PlayerPrefs.GetInt("VIBRATE"));
            Assert.False(MenuBackgroundMusic.Instance.music.isPlaying);
            Assert.Contains("World Map Music / Change Value / Sound Off", AndroidGoogleAnalytics.Instance.Events);
            Click("Credits");
            Assert.True(Root.creditPopupController.isOpen);
        }

        [Fact]
        public void TheWikiTabsShowEachItemsNameStatsAndPicture()
        {
            Load(Scenes.WorldMap);
            Click("Wiki");
            Click("Towers");
            Assert.Equal("1. Machine Gun", TextOf("itemName"));
            Click("Tower button 2");
            WikiItemContentController content = Find<WikiItemContentController>();
            // Wiki entries are numbered from 1, so tower id 2 is shown as "3.".
            Assert.Equal("3. " + TowerParameter.Instance.GetTowerName(2), TextOf("itemName"));
            Assert.Equal(TowerParameter.Instance.GetTowerDescription(2), TextOf("itemDescription"));
            Assert.Equal(TowerParameter.Instance.GetReloadPecent(2) / 100f, Kit.Get<UISprite>(content, "progressPercent2").fillAmount);
            Assert.Equal("tower_2", Kit.Get<UISprite>(content, "image").spriteName);
            Click("Enemies");
            Assert.Equal("1. Soldier", TextOf("itemName"));
            Assert.Equal("enemy_0", Kit.Get<UISprite>(content, "image").spriteName);
            Assert.Equal("Health", TextOf("progressName0"));
            Click("Weapons");
            Click("Weapon button 1");
            Assert.Equal("2. Gravity Field", TextOf("itemName"));
            // Weapon entries have no stat bars, so no progressBar0 is active to be found.
            Assert.Null(GameObject.Find("progressBar0"));
        }

        [Fact]
        public void BackClosesTheTopmostPopupThenAsksToQuit()
        {
            Load(Scenes.WorldMap);
            // Builds the popup stack in order: level popup, then the shop confirmation from the
            // locked Tower 8, then settings, then credits. The following Back presses undo it one
            // layer at a time.
            Click("Map 1");
            Click("Tower 8");
            Click("Settings");
            Click("Credits");
            Back();
            Assert.False(Root.creditPopupController.isOpen);
            Assert.True(Root.settingPopupController.isOpen);
            // The first press closes settings and the second closes the shop confirmation, which
            // leaves the level popup open.
            Back();
            Back();
            Assert.False(Root.mapLevelPopupController.confirmOpenShopPoppupController.isOpen);
            Assert.True(Root.mapLevelPopupController.isOpen);
            Back();
            Assert.False(Root.mapLevelPopupController.isOpen || Root.settingPopupController.isOpen);
            // With no popup left, Back opens the quit prompt, and the next Back closes it again.
            Back();
            Assert.True(Root.quitGamePopupController.isOpen);
            Back();
            Assert.False(Root.quitGamePopupController.isOpen);

            bool quit = false;
            Action onQuit = () => quit = true;
            Application.quitting += onQuit;
            Click("Back");
            Click("Yes");
            // The handler is removed right after use so it does not outlive this test.
            Application.quitting -= onQuit;
            Assert.True(quit);
        }

        [Fact]
        public void AVictoryAsksForARatingAndThePlayGamesButtonsOpenPlayGames()
        {
            GameData.Instance.IsVictory = true;
            SaveStars(3, 1, 0);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured because rating and Play Games actions only report by
            // writing text. The finally block restores the writer even when an assertion inside
            // fails.
            Console.SetOut(output);
            try
            {
                Load(Scenes.WorldMap);
                Assert.True(Root.isAskRatePopupExist && Root.AskRatePopupController.isOpen);
                Click("Rate");
                Click("Achievements");
                Click("Leaderboard");
            }
            finally
            {
                Console.SetOut(console);
            }
            // These checks run after the writer is restored, so their failures are not swallowed
            // by the capture.
            Assert.False(Root.AskRatePopupController.isOpen);
            Assert.Equal(1, PlayerPrefs.GetInt("RATE"));
            Assert.Contains("Application: open market://", output.ToString());
            Assert.Contains("Play Games: achievements shown", output.ToString());
            Assert.Contains("Play Games: leaderboard", output.ToString());
        }

        [Fact]
        public void ANinthTowerIsRefusedWhenTheSlotsAreFull()
        {
            // Nine leading ones unlock ids 0 to 8, so Tower 8 is clickable but has no free slot
            // left.
            PlayerPrefs.SetString("0_TOWER_UNLOCK", "1,1,1,1,1,1,1,1,1,0,0,0,0,0");
            Load(Scenes.WorldMap);
            Click("Map 1");
            for (int id = 0; id <= 8; id++)
            {
                Click("Tower " + id);
            }
            Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 }, Slots.towersIdSelected);
            // The refused tower keeps the Normal status instead of becoming selected.
            Assert.Equal(SelectTowerButtonController.Status.Normal, GameObject.Find("Tower 8").GetComponent<SelectTowerButtonController>().status);
        }

        [Fact]
        public void TooFewStarsOpenTheStarNoticeUntilTheAreaIsBought()
        {
            // Ten maps with one star each give the "10" current count, which falls short of the 20
            // that Map 11 needs.
            SaveStars(1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0);
            Load(Scenes.WorldMap);
            Click("Map 11");
            Assert.False(Root.isMapLevelExist);
            Assert.Equal("You need [FF0000]20[-] stars to unlock this mission.\n\nCurrent: [FFFF00FF]10[-]", TextOf("Stars needed"));
            Assert.Equal("$2.99", TextOf("Price"));

            // Marked as paid, the Unlock click finishes the purchase. The bought-maps key then
            // lists three entries and lets Map 11 open.
            AndroidInAppPurchaseManager.Client.MarkPurchasedForTest(AndroidInAppPurchase.MISSION11);
            Click("Unlock");
            Assert.False(Root.starNoticePopupController.isOpen);
            Assert.Equal("10,11,12", PlayerPrefs.GetString("0_MAPS_BOUGHT"));
            Click("Map 11");
            Assert.Equal("Dune Sea", TextOf("Map name"));
        }

        [Fact]
        public void UnpaidPurchasesLeaveEverythingLocked()
        {
            // Nothing is marked as paid, so each Buy click fails to complete. Prices stay shown,
            // ads stay unblocked, and the items stay locked in the level popup.
            Load(Scenes.WorldMap);
            Click("Shop");
            foreach (string item in new[] { "Buy remove_ads", "Buy buy_all", "Buy weapon_1", "Buy tower_9" })
            {
                Click(item);
            }
            Assert.Equal("$1.99 $9.99 $2.99 $1.99", Price("Buy remove_ads") + " " + Price("Buy buy_all") + " " + Price("Buy weapon_1") + " " + Price("Buy tower_9"));
            Assert.False(Config.Instance.BlockAds);
            Back();
            Click("Map 1");
            Assert.StartsWith("locked", Shown("Tower 9"));
            Assert.Equal("locked", Shown("Weapon 1"));
        }
    }
}
