/*
 * Offers rewarded video ads that grant either money or extra life. Once a second, ShowGiftBox
 * shows the gift box only while the internet is reachable, an ad is ready and fewer than
 * MAX_VIDEO_WATCH videos have been started. Clicking the box opens the video popup and pauses the
 * game through Time.timeScale. ShowAds(int) records the chosen reward. The ad result callback
 * grants that reward only for a finished video, then greys out its button and blocks it from being
 * watched again.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay;
using UnityEngine.Advertisements;

public class UnityAdsMannager : MonoBehaviour {
	public const int MONEY_REWARD = 250;
	public const int LIFE_REWARD = 5;
	public const int MAX_VIDEO_WATCH = 2;
	private string gameID ;

	public Button giftBox;
	public Image videoPopUp;
	public Image getMoneyEnable;
	public Image getMoneyDisable;
	public Image getLifeEnable;
	public Image getLifeDisable;
	/// <summary>
	/// Counts ads started rather than finished, because ShowAds increments it right after
	/// Advertisement.Show.
	/// </summary>
	public int  watchedVideo ;
	private int typeReward ;
	private bool rewatchedMoney ;
	private bool rewatchedLife ;

	void Start () {
		Init();
		InvokeRepeating("ShowGiftBox", 1, 1); 
	}

	public void Init() {
		watchedVideo = 0;
		rewatchedLife = false;
		SetStateGetMoneyButton (true);
		SetStateGetLifeButton (true);
		rewatchedMoney = false;
	}

	public void SetStateGetMoneyButton(bool state) {
		getMoneyEnable.gameObject.SetActive (state);
		getMoneyDisable.gameObject.SetActive (!state);
	}

	public void SetStateGetLifeButton(bool state) {
		getLifeEnable.gameObject.SetActive (state);
		getLifeDisable.gameObject.SetActive (!state);
	}

	public static bool InternetStatus() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void ShowGiftBox() {
		if (InternetStatus () && Advertisement.IsReady () && watchedVideo < UnityAdsMannager.MAX_VIDEO_WATCH) {
			giftBox.gameObject.SetActive (true);
		} else {
            giftBox.gameObject.SetActive(false);
        }
	}

	public void OnClickGiftBox() {
		videoPopUp.gameObject.SetActive (true);
		UISoundManager.Instance.PlayClick ();
		Time.timeScale = 0;
	}

	/// <summary>
	/// Type 1 means money and type 2 means life. Any other value does nothing, and so does a type
	/// whose reward was already granted.
	/// </summary>
	public void ShowAds(int type) {
		if ((type == 1 && !rewatchedMoney) || (type == 2 && !rewatchedLife)) {
			typeReward = type;
			ShowAds();
		}
	}

	public void ShowAds()
	{
		var options = new ShowOptions {resultCallback = HandleShowResult};
		Advertisement.Show(gameID, options);
		watchedVideo ++;
	}

	private void HandleShowResult(ShowResult result)
	{
		if(result == ShowResult.Finished)
		{
			// Once the watch limit is reached, the popup closes and timeScale returns to 1 before
			// the reward is added. Any typeReward other than 1 grants life.
			if(watchedVideo >= UnityAdsMannager.MAX_VIDEO_WATCH) {
				this.ClosePopup ();
			}
			if (typeReward == 1) {
				this.AddMoney ();
			} else {
				this.AddLife ();
			}
		}
	}

	public void AddMoney() {
		GameData.Instance.Money += UnityAdsMannager.MONEY_REWARD;
		rewatchedMoney = true;
		SetStateGetMoneyButton (false);
	}

	public void AddLife() {
		GameData.Instance.CurrentHealth += UnityAdsMannager.LIFE_REWARD;
		SetStateGetLifeButton (false);
		rewatchedLife = true;
	}

	public void ClosePopup() {
		videoPopUp.gameObject.SetActive (false);
		UISoundManager.Instance.PlayClose ();
		Time.timeScale = 1;
	}
}
