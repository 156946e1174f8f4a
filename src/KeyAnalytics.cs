/*
 * Central string values for analytics calls: view names and the category, action, label, key and
 * value texts, grouped by screen. The fields are static but neither readonly nor const, so any
 * code can reassign them at runtime.
 */
using UnityEngine;

public class KeyAnalytics
{
    /// <summary>
    /// Screen names for views.
    /// </summary>
    public static string VIEW_MAIN_MENU = "Main Menu";
    public static string VIEW_WORLD_MAP = "World Map";
    public static string VIEW_GAMEPLAY = "Gameplay";

    /// <summary>
    /// Two general action names, not tied to one group.
    /// </summary>
    public static string ACTI_CHANGE = "Change Value";
    public static string ACTI_CLICK_BUTTON = "Click Button";

    /// <summary>
    /// Main menu group: one category with a label per button.
    /// </summary>
    public static string CATA_MENU_BUTTON = "Main Menu Button";
    public static string LABE_PLAY_BUTTON = "Button Play";
    public static string LABE_FACEBOOK_BUTTON = "Button Facebook";
    public static string LABE_RATE_BUTTON = "Button RATE";
    public static string LABE_RESTORE_BUTTON = "Button Restore";
    public static string LABE_CREDIT_BUTTON = "Button Credit";

    /// <summary>
    /// World map group: a category and its button labels.
    /// </summary>
    public static string CATA_WMAP_BUTTON = "World Map Button";
    public static string LABE_BACK_BUTTON = "Button Back";
    public static string LABE_SHOP_BUTTON = "Button Shop";
    public static string LABE_SETTING_BUTTON = "Button Setting";
    public static string LABE_SELECT_MAP_BUTTON = "Button Select Map";

    /// <summary>
    /// Settings toggles: a separate category each for sound, music and vibrate, each with an on and
    /// an off label.
    /// </summary>
    public static string CATA_SOUND = "World Map Sound";
    public static string CATA_MUSIC = "World Map Music";
    public static string CATA_VIBRATE = "World Map Vibrate";
    public static string LABE_SOUND_ON = "Sound On";
    public static string LABE_SOUND_OFF = "Sound Off";
    public static string LABE_MUSIC_ON = "Music On";
    public static string LABE_MUSIC_OFF = "Music Off";
    public static string LABE_VIBRATE_ON = "Vibrate On";
    public static string LABE_VIBRATE_OFF = "Vibrate Off";

    /// <summary>
    /// Start-game group: besides category, action and label, it has a key name and one value per
    /// difficulty.
    /// </summary>
    public static string CATA_MAP_LEVEL = "Select Map And Level";
    public static string ACTI_START_GAME = "Start Game";
    public static string LABE_MAP_SELECTED = "Map Seclected";
    public static string KEY_MAP_LEVEL = "Map Level";
    public static string VAL_LEVEL_NORMAL = "Level Normal";
    public static string VAL_LEVEL_HARD = "Level Hard";
    public static string VAL_LEVEL_NIGHTMARE = "Level Nightmare";

    /// <summary>
    /// In-game actions, with yes and no labels for confirm prompts.
    /// </summary>
    public static string CATA_GAMEPLAY = "GamePlay";
    public static string ACTI_PAUSE_GAME = "Pause";
    public static string ACTI_NEXT_WAVE = "Next Wave";
    public static string ACTI_OPEN_SETTING = "Open Setting";
    public static string ACTI_QUIT_GAME = "Quit Game";
    public static string ACTI_RESUME = "Resume Game";
    public static string ACTI_RESTART = "Restart Game";
    public static string LABE_COMFIRM_YES = "Yes";
    public static string LABE_COMFIRM_NO = "No";

    /// <summary>
    /// Tower actions and the two game speed labels.
    /// </summary>
    public static string ACTI_BUY_TOWER = "Buy Tower";
    public static string ACTI_UPGRADE_TOWER = "Upgrade Tower";
    public static string ACTI_SELL_TOWER = "Sell Tower";
    public static string ACTI_CHANGE_SPEED = "Game Speed";
    public static string LABE_SPEED_X1 = "X1";
    public static string LABE_SPEED_X2 = "X2";
}
