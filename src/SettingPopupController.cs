using UnityEngine;

/// <summary>
/// The settings popup of both scenes. The world map uses the toggles and credits, the battle the
/// toggles and resume, restart and quit. Each toggle shows its state by an on and an off object.
/// </summary>
public class SettingPopupController : NGUIPopupController
{
    [SerializeField]
    private GameObject soundOn;
    [SerializeField]
    private GameObject soundOff;
    [SerializeField]
    private GameObject musicOn;
    [SerializeField]
    private GameObject musicOff;
    [SerializeField]
    private GameObject vibrationOn;
    [SerializeField]
    private GameObject vibrationOff;

    public override void Open()
    {
        base.Open();
        BasicOpen();
        ShowState();
    }

    public override void Close()
    {
        base.Close();
        UISoundManager.Instance.PlayClose();
        BasicClose();
    }

    /// <summary>
    /// A click on the backdrop closes the popup; in the battle it also resumes.
    /// </summary>
    public override void OnClick()
    {
        base.OnClick();
        if (Gameplay.GameplayManager.Current)
        {
            OnClickResume();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Config stores each setting and reports it to analytics.
    /// </summary>
    public void OnClickSound()
    {
        Middle.Config.Instance.Sound = !Middle.Config.Instance.Sound;
        UISoundManager.Instance.PlayClick();
        ShowState();
    }

    public void OnClickMusic()
    {
        Middle.Config.Instance.Music = !Middle.Config.Instance.Music;
        UISoundManager.Instance.PlayClick();
        ShowState();
    }

    public void OnClickVibration()
    {
        Middle.Config.Instance.Vibration = !Middle.Config.Instance.Vibration;
        UISoundManager.Instance.PlayClick();
        ShowState();
    }

    public void OnClickCredit()
    {
        SingletonMonoBehaviour<WorldMap.UIRootController>.Instance.creditPopupController.Open();
        UISoundManager.Instance.PlayClick();
        Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_MENU_BUTTON;
        Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_CLICK_BUTTON;
        Singleton<PlatformEvent>.Instance.analyticLabelName = KeyAnalytics.LABE_CREDIT_BUTTON;
        Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
    }

    public void OnClickResume()
    {
        Close();
        Gameplay.GameplayManager.Current.Resume();
    }

    public void OnClickRestart()
    {
        Close();
        Gameplay.GameplayManager.Current.Restart();
    }

    public void OnClickQuit()
    {
        Close();
        Gameplay.GameplayManager.Current.BackToWorldMap();
    }

    private void ShowState()
    {
        soundOn.SetActive(Middle.Config.Instance.Sound);
        soundOff.SetActive(!Middle.Config.Instance.Sound);
        musicOn.SetActive(Middle.Config.Instance.Music);
        musicOff.SetActive(!Middle.Config.Instance.Music);
        vibrationOn.SetActive(Middle.Config.Instance.Vibration);
        vibrationOff.SetActive(!Middle.Config.Instance.Vibration);
    }
}
