/*
 * Builds the world map scene in code; Scenes registers Build as the "worldmap" builder. The first
 * Build call runs BuildPrefabs, which assembles every popup from small nodes made with Kit, binds
 * NGUI buttons to controller methods and hands each controller its parts under field names. Build
 * then creates the services and the UI root, gives the root the popup prefabs, adds one button per
 * map plus the menu buttons, and passes everything to Kit.Activate at once. The shop grid and the
 * wiki lists each get one template entry, and EntryNamer renames their run-time clones every frame
 * after what they hold.
 */
using Parameter;
using UnityEngine;
using UnityEngine.Events;
using WorldMap;

namespace Example
{
    /// <summary>
    /// The world map ("worldmap") as its scene file would load it: the kept services, the map and
    /// menu buttons, and the popup prefabs UIRootController creates on first use.
    /// </summary>
    public static class WorldMapScene
    {
        /// <summary>
        /// Popup prefabs made by the first Build call and kept in static fields, so each later
        /// Build reuses them instead of making them again.
        /// </summary>
        private static GameObject shop, wiki, mapLevel, settings, credits, starNotice, quit, askRate;

        public static void Build()
        {
            // Only shop is tested, but BuildPrefabs fills all eight fields in one pass, so a null
            // shop means none of them exists yet.
            if (shop == null)
            {
                BuildPrefabs();
            }
            // Creation order is Start order: analytics listens before the map sends its view.
            GameObject analytics = Kit.Node<AnalyticsManager>("Analytics").gameObject;
            GameObject playGames = Kit.Node<PlayGamesServices>("Play Games").gameObject;
            GameObject billing = Kit.Node<InAppPurchaseManager>("Billing").gameObject;
            GameObject loading = Kit.Blank(Kit.Node<Loading>("Loading")).gameObject;
            GameObject sounds = Kit.Blank(Kit.Node<UISoundManager>("UI sounds")).gameObject;
            GameObject manager = Kit.Node<WorldMapManager>("World map").gameObject;
            // The root stays a component here because its fields and listMapButton are filled
            // below, before its GameObject joins the services in Kit.Activate.
            UIRootController root = Kit.Node<UIRootController>("UI Root");
            // Each string names the root field that receives the prefab, for example
            // "settingPopup" for settings; renaming such a field means renaming it here too.
            Kit.Set(root, "shop", shop);
            Kit.Set(root, "wiki", wiki);
            Kit.Set(root, "maplevel", mapLevel);
            Kit.Set(root, "settingPopup", settings);
            Kit.Set(root, "creditPopup", credits);
            Kit.Set(root, "starPopup", starNotice);
            Kit.Set(root, "quitPopup", quit);
            Kit.Set(root, "askRatePopup", askRate);
            Transform t = root.transform;
            // One button per map in WorldMapParameter's list, appended to listMapButton in id
            // order; with three maps this adds Map 1 to Map 3 with ids 0 to 2.
            for (int id = 0; id < WorldMapParameter.Instance.GetListMap().Count; id++)
            {
                root.listMapButton.Add(MapButton(id, t));
            }
            // The star count label and the six menu buttons after it are children of the root,
            // like the map buttons.
            Kit.Node<UILabel>("Stars", t).gameObject.AddComponent<StarsCountController>();
            Kit.Node<ShopButtonController>("Shop", t);
            Kit.Node<SettingButtonController>("Settings", t);
            Kit.Node<BackButtonController>("Back", t);
            Kit.Node<WikiButtonController>("Wiki", t);
            Kit.Node<ButtonAchievementController>("Achievements", t);
            Kit.Node<ButtonLeaderBoardController>("Leaderboard", t);
            Kit.Blank(root);
            // The root's GameObject comes last, after every service, which keeps the creation
            // order the comment above relies on.
            Kit.Activate(analytics, playGames, billing, loading, sounds, manager, root.gameObject);
        }

        /// <summary>
        /// Builds one map's button: id is 0-based while the node name and number label are 1-based,
        /// so id 4 gives "Map 5" showing "5".
        /// </summary>
        private static MapButtonController MapButton(int id, Transform parent)
        {
            MapButtonController map = Kit.Node<MapButtonController>("Map " + (id + 1), parent, id);
            map.id = id;
            // The stars sit in the box that a locked map hides.
            GameObject box = Kit.Node("box", map.transform);
            // Always five star sprites, each a Marker carrying the text "*"; the controller
            // receives them as starSprites in creation order.
            UISprite[] stars = new UISprite[5];
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = Marker("star", box.transform, "*");
            }
            // boxObj receives the box as a GameObject, while mapno receives the number label
            // component itself.
            Kit.Set(map, "boxObj", box);
            Kit.Set(map, "starSprites", stars);
            Kit.Set(map, "mapno", Label("number", map.transform, (id + 1).ToString()));
            return Kit.Blank(map);
        }

        /// <summary>
        /// Runs only from Build, once: the menu music prefab is set to loop, then each popup is
        /// assembled and its root stored in the matching static field.
        /// </summary>
        private static void BuildPrefabs()
        {
            Kit.Prefab<AudioSource>(GeneralVariable.PrefabName.Instance.GetMenuBackgroundMusicPrefabName(), "Menu music").loop = true;
            mapLevel = LevelPopup();
            shop = ShopPopup();
            wiki = WikiPopup();

            // The shared settings popup gains a Credits button here, bound to the settings
            // controller's OnClickCredit.
            SettingPopupController setting = SettingsPopup(out settings);
            Button("Credits", settings.transform, setting.OnClickCredit);

            // The credits controller is not kept; the popup needs only its prefab and a fixed text
            // label.
            Kit.Popup<CreditPopupController>("Credits popup", out credits);
            Label("Credit text", credits.transform, "Made by the game's team. Thanks for playing!");

            StarNoticePopupController notice = Kit.Popup<StarNoticePopupController>("Star notice", out starNotice);
            // Both labels start with no text; the star notice controller receives them as content
            // and unlockMissionPrice.
            Kit.Set(notice, "content", Label("Stars needed", starNotice.transform, ""));
            Kit.Set(notice, "unlockMissionPrice", Label("Price", starNotice.transform, ""));
            Button("Unlock", starNotice.transform, notice.OnClickUnlockThisMission);

            PanelQuitGamePopupController quitPopup = Kit.Popup<PanelQuitGamePopupController>("Quit popup", out quit);
            Label("Quit text", quit.transform, "Quit the game?");
            Button("Yes", quit.transform, quitPopup.OnClickYesButton);
            Button("No", quit.transform, quitPopup.OnClickNoButton);

            AskRatePopupController rate = Kit.Popup<AskRatePopupController>("Rate popup", out askRate);
            Label("Rate text", askRate.transform, "Enjoying the game? Please rate it.");
            Button("Rate", askRate.transform, rate.OnClickRateButton);
            Button("Later", askRate.transform, rate.OnClickRemindLateButton);
            Button("Never", askRate.transform, rate.OnClickNoButton);
        }

        /// <summary>
        /// The settings popup both scenes share: each setting's state and its button; each scene
        /// adds its own buttons.
        /// </summary>
        internal static SettingPopupController SettingsPopup(out GameObject prefab)
        {
            SettingPopupController setting = Kit.Popup<SettingPopupController>("Settings popup", out prefab);
            // Each option gets an on label and an off label under the same name: for "sound" the
            // title is "Sound", and soundOn and soundOff receive the GameObjects of labels named
            // "Sound is" reading "on" and "off".
            foreach (string option in new[] { "sound", "music", "vibration" })
            {
                string title = char.ToUpper(option[0]) + option.Substring(1);
                Kit.Set(setting, option + "On", Label(title + " is", prefab.transform, "on").gameObject);
                Kit.Set(setting, option + "Off", Label(title + " is", prefab.transform, "off").gameObject);
            }
            Button("Sound", prefab.transform, setting.OnClickSound);
            Button("Music", prefab.transform, setting.OnClickMusic);
            Button("Vibration", prefab.transform, setting.OnClickVibration);
            return setting;
        }

        /// <summary>
        /// Builds the level popup: the difficulty choice, tower and weapon pickers, eight tower
        /// slots, the start button and a hidden shop prompt, with MapLevelGroupManager holding the
        /// pickers.
        /// </summary>
        private static GameObject LevelPopup()
        {
            GameObject go;
            MapLevelPopupController popup = Kit.Popup<MapLevelPopupController>("Level popup", out go);
            MapLevelGroupManager groups = go.AddComponent<MapLevelGroupManager>();
            Transform t = go.transform;
            Kit.Set(popup, "txtMapName", Label("Map name", t, ""));
            ToggleGroupController levels = Kit.Node<ToggleGroupController>("Levels", t);
            // The index stored as level matches BattleLevel, Normal 0, Hard 1, Nightmare 2;
            // reordering this array changes which difficulty each button picks.
            string[] levelNames = { "Normal", "Hard", "Nightmare" };
            for (int i = 0; i < levelNames.Length; i++)
            {
                LevelMapChoiceButtonController level = Kit.Node<LevelMapChoiceButtonController>(levelNames[i], levels.transform);
                level.gameObject.AddComponent<UISprite>();
                level.gameObject.AddComponent<ToggleMemberController>();
                Kit.Set(level, "level", i);
            }
            // AddMember runs after the loop, once all three level buttons are children of Levels.
            levels.AddMember();
            Kit.Set(popup, "levelGroup", levels);

            groups.selectTowerGroupController = Kit.Node<SelectTowerGroupController>("Tower buttons", t);
            // One button per tower in TowerParameter, named from "Tower 0" up; its lockIcon is the
            // marker's UISprite, whereas a weapon's lockIcon below is the marker's GameObject.
            for (int id = 0; id < TowerParameter.Instance.GetNumberOfTower(); id++)
            {
                SelectTowerButtonController tower = Kit.Node<SelectTowerButtonController>("Tower " + id, groups.selectTowerGroupController.transform);
                tower.gameObject.AddComponent<UISprite>();
                Kit.Set(tower, "lockIcon", Marker("lock", tower.transform, "locked"));
                groups.selectTowerGroupController.listMemebers.Add(Kit.Blank(tower).gameObject);
            }
            groups.towerSlectedGroupController = Kit.Node<TowerSlectedGroupController>("Slots", t);
            // A fixed eight slots, Slot 1 to Slot 8, whatever the tower count.
            for (int i = 1; i <= 8; i++)
            {
                groups.towerSlectedGroupController.listMemebers.Add(Kit.Blank(Kit.Node<TowerSelectedButtonController>("Slot " + i, groups.towerSlectedGroupController.transform)).gameObject);
            }
            groups.selectSkillGroupController = Kit.Node<SelectSkillGroupController>("Weapon buttons", t);
            // Weapon buttons also receive their id directly, numbered from 0 like the towers.
            for (int id = 0; id < WeaponParameter.Instance.GetNumberOfWeapon(); id++)
            {
                SelectWeaponButtonController weapon = Kit.Node<SelectWeaponButtonController>("Weapon " + id, groups.selectSkillGroupController.transform);
                weapon.id = id;
                Kit.Set(weapon, "lockIcon", Marker("lock", weapon.transform, "locked").gameObject);
                groups.selectSkillGroupController.listMemebers.Add(Kit.Blank(weapon).gameObject);
            }
            groups.specialWeaponSelectedButtonController = Kit.Blank(Kit.Node<SpecialWeaponSelectedButtonController>("Selected weapon", t));

            // The start button begins disabled and half transparent (alpha .5); the popup receives
            // its GameObject and label as startButton and startButtonText.
            UIButton start = Button("Start", t, popup.OnClickStartButton);
            start.gameObject.AddComponent<UISprite>().color = new Color(1, 1, 1, .5f);
            start.enabled = false;
            Kit.Set(popup, "startButton", start.gameObject);
            Kit.Set(popup, "startButtonText", Label("Start label", start.transform, "Start"));
            Kit.Set(popup, "tutorialText", Label("Hint", t, ""));

            // The shop prompt is a child of this popup and starts inactive; the popup reaches it
            // through confirmOpenShopPoppupController.
            ConfirmOpenShopPoppupController confirm = Kit.Node<ConfirmOpenShopPoppupController>("Confirm shop", t);
            Label("Confirm text", confirm.transform, "Unlock it in the shop?");
            Button("Go to shop", confirm.transform, confirm.OnClickYesButton);
            Button("Cancel", confirm.transform, confirm.OnClickNoButton);
            confirm.gameObject.SetActive(false);
            popup.confirmOpenShopPoppupController = confirm;
            Kit.Blank(popup);
            return go;
        }

        /// <summary>
        /// Builds the shop popup: one template item plus three parallel arrays of ten entries
        /// giving the grid each slot's sprite key, item type and id.
        /// </summary>
        private static GameObject ShopPopup()
        {
            GameObject go;
            // EntryNamer sits on the popup root so that its GetComponentsInChildren calls reach
            // the grid's clones.
            Kit.Popup<ShopPopupController>("Shop popup", out go).gameObject.AddComponent<EntryNamer>();
            GridShopItemController grid = Kit.Node<GridShopItemController>("Shop items", go.transform);
            // The template is the first slot; the grid clones it for the others.
            ShopItemController item = Kit.Node<ShopItemController>("Restore", grid.transform);
            UIButton buy = item.gameObject.AddComponent<UIButton>();
            buy.onClick.AddListener(item.OnClickBuyButton);
            Kit.Set(item, "button", buy);
            GameObject price = Kit.Node("priceButton", item.transform);
            Kit.Set(item, "priceButton", price);
            Kit.Set(item, "itemPrice", Label("itemPrice", price.transform, ""));
            // Each bar name's last character picks its percent field: "progressBar2" ends in 2, so
            // its inner sprite goes to progressPercent2. The names are used as written, since each
            // also names a field.
            foreach (string bar in new[] { "progressBar0", "pregressBar1", "progressBar2" })
            {
                UISprite frame = Kit.Node<UISprite>(bar, item.transform);
                Kit.Set(item, bar, frame);
                Kit.Set(item, "progressPercent" + bar[bar.Length - 1], Kit.Node<UISprite>("progressPercent", frame.transform));
            }
            Kit.Blank(item);
            Kit.Set(grid, "shopItemController", item);
            // Entries 0 to 3 are fixed; entries 4 to 9 start empty and are filled by the loop
            // below, so all three arrays must keep the same length.
            string[] keys = { "restore", "remove_ads", "buy_all", "weapon_1", "", "", "", "", "", "" };
            ShopItemType[] types = { ShopItemType.Restore, ShopItemType.RemoveAd, ShopItemType.BuyAll, ShopItemType.Weapon, 0, 0, 0, 0, 0, 0 };
            int[] ids = { 0, 0, 0, 1, 0, 0, 0, 0, 0, 0 };
            // For i from 4 to 9 the id is i + 4, giving towers 8 to 13: i = 4 sets id 8, key
            // "tower_8", type Tower.
            for (int i = 4; i < keys.Length; i++)
            {
                ids[i] = i + 4;
                keys[i] = "tower_" + ids[i];
                types[i] = ShopItemType.Tower;
            }
            Kit.Set(grid, "itemsSpriteName", keys);
            Kit.Set(grid, "shopItemsType", types);
            Kit.Set(grid, "itemsId", ids);
            return go;
        }

        /// <summary>
        /// Builds the wiki popup: a tab group for towers, enemies and weapons, one hidden list per
        /// tab and the content panel, all handed to WikiPopupManager on the popup root.
        /// </summary>
        private static GameObject WikiPopup()
        {
            GameObject go;
            WikiPopupManager manager = Kit.Popup<WikiPopupController>("Wiki popup", out go).gameObject.AddComponent<WikiPopupManager>();
            go.AddComponent<EntryNamer>();
            Transform t = go.transform;
            ToggleGroupController tabs = Kit.Node<ToggleGroupController>("Tabs", t);
            Tab<WikiTowerTabController>("Towers", tabs.transform);
            Tab<WikiEnenmyTabController>("Enemies", tabs.transform);
            Tab<WikiWeaponTabController>("Weapons", tabs.transform);
            // As in the level popup, AddMember follows the creation of all three tabs.
            tabs.AddMember();
            // Each template is named as the first entry of its kind; EntryNamer later renames
            // enemy and weapon entries by index in the same "Enemy button 0" form.
            manager.wikiScrollViewTowerController = Entries<WikiScrollViewTowerController, WikiTowerButtonController>("Wiki towers", t, "Tower button 0");
            manager.wikiScrollViewEnemyController = Entries<WikiScrollViewEnemyController, WikiEnemyButtonController>("Wiki enemies", t, "Enemy button 0");
            manager.wikiScrollViewWeaponController = Entries<WikiScrollViewWeaponController, WikiWeaponButtonController>("Wiki weapons", t, "Weapon button 0");
            manager.wikiItemContentController = Kit.Blank(Kit.Node<WikiItemContentController>("Content", t));
            return go;
        }

        private static void Tab<T>(string name, Transform parent) where T : WikiTabController
        {
            T tab = Kit.Node<T>(name, parent);
            tab.gameObject.AddComponent<UISprite>();
            tab.gameObject.AddComponent<ToggleMemberController>();
            Kit.Blank(tab);
        }

        /// <summary>
        /// A wiki list, hidden until its tab is chosen: the template entry item0 inside the toggle
        /// group "contend" that the list fills with its clones.
        /// </summary>
        private static TView Entries<TView, TButton>(string name, Transform parent, string itemName) where TView : WikiScrollView where TButton : WikiItemButton
        {
            // The view receives the template as item0 and the group's GameObject as contend, field
            // names used as the list controllers spell them.
            TView view = Kit.Node<TView>(name, parent);
            ToggleGroupController content = Kit.Node<ToggleGroupController>("contend", view.transform);
            TButton item = Kit.Node<TButton>(itemName, content.transform);
            item.gameObject.AddComponent<ToggleMemberController>();
            Kit.Set(view, "item0", Kit.Blank(item));
            Kit.Set(view, "contend", content.gameObject);
            view.gameObject.SetActive(false);
            return view;
        }

        private static UILabel Label(string name, Transform parent, string text)
        {
            UILabel label = Kit.Node<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>
        /// A picture that also carries a text, so that show lists it while it is shown.
        /// </summary>
        private static UISprite Marker(string name, Transform parent, string text)
        {
            UISprite sprite = Kit.Node<UISprite>(name, parent);
            sprite.gameObject.AddComponent<UILabel>().text = text;
            return sprite;
        }

        /// <summary>
        /// Adds onClick as a listener on a new button child and returns the button so a caller can
        /// style or disable it, as LevelPopup does with Start.
        /// </summary>
        internal static UIButton Button(string name, Transform parent, UnityAction onClick)
        {
            UIButton button = Kit.Node<UIButton>(name, parent);
            button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>
        /// Names the entries the game clones at run time (shop slots, wiki entries) after what they
        /// hold, so that a typed click reaches each one.
        /// </summary>
        private class EntryNamer : MonoBehaviour
        {
            /// <summary>
            /// Runs every frame after all Update calls, so entries cloned during a frame are
            /// renamed before it is drawn.
            /// </summary>
            private void LateUpdate()
            {
                foreach (ShopItemController item in GetComponentsInChildren<ShopItemController>())
                {
                    string key = Kit.Get<string>(item, "itemKey");
                    // "restore" keeps the template's name "Restore"; any other key becomes "Buy "
                    // plus the key, such as "Buy remove_ads".
                    item.name = key == "restore" ? "Restore" : "Buy " + key;
                }
                foreach (WikiItemButton entry in GetComponentsInChildren<WikiItemButton>())
                {
                    // Tower entries keep their names; enemy and weapon entries take their index,
                    // so enemy index 3 becomes "Enemy button 3".
                    if (!(entry is WikiTowerButtonController))
                    {
                        entry.name = (entry is WikiEnemyButtonController ? "Enemy button " : "Weapon button ") + Kit.Get<int>(entry, "index");
                    }
                }
            }
        }
    }
}
