/*
 * Drives the main menu scene. A single static instance switches the menu, store, settings and exit
 * panels from UI button callbacks, and animates the reward and shortage popups. At start it shows
 * the banner ad, writes the saved coin count into the coins label, hides the exit and store menus
 * and may start background music. Store tabs are switched by showing one of four panels and making
 * only that tab's button non-interactable, so the open tab cannot be pressed again. Popups are
 * shown by activating them and playing the show clip, and hidden by playing the hide clip and
 * deactivating them after that clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SgLib;

public class MainMenuHandler : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject ExitMenu;
    public GameObject StoreMenu;
    public GameObject CharacterPanel;
    public GameObject ColorPanel;
    public GameObject inAppHintPanel;
    public GameObject inAppCoinsPanel;
    public GameObject settingPanel;
    public Button characterSelectionBtn;
    public Button colorSelectionBtn;
    public Button inAppCoinBtn;
    public Button inAppHintBtn;
    public Text heartText;
    public Text coinsText;
    public GameObject coinShortagePanel;
    public GameObject coinsRewardPanel;
    public GameObject hintRewardPanel;
    public AnimationClip showMenuPanel;
    public AnimationClip hideMenuPanel;
    /// <summary>
    /// Set in Awake. Any later copy destroys its own GameObject, so the first one loaded stays the
    /// reachable instance.
    /// </summary>
    public static MainMenuHandler Instance;
    private void Awake()
    {
        if(Instance)
        {
            // DestroyImmediate removes the duplicate at once, and the return keeps it from
            // overwriting Instance.
            DestroyImmediate(this.gameObject);
            return;
        }
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        AdManager.Instance.ShowBanner();

        // Falls back to CoinsManager's initialCoins when no "Coins" key is saved yet. This class
        // sets the label only here.
        coinsText.text = PlayerPrefs.GetInt("Coins", CoinsManager.Instance.initialCoins).ToString();
        ExitMenu.SetActive(false);
        StoreMenu.SetActive(false);
        // Music starts only when both checks agree it is on: IsMusicOff returns false and
        // MusicState is not Off.
        if (false == SoundManager.Instance.IsMusicOff() && SoundManager.MusicStates.Off != SoundManager.Instance.MusicState)
        {
            SoundManager.Instance.PlayMusic(SoundManager.Instance.background, true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayButton()
    {
        MainMenu.SetActive(false);
    }

    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
        // Each call grants 5 coins, with no limit on how often it is pressed.
        CoinsManager.Instance.AddCoins(5);
    }
    public void Instagram()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
        CoinsManager.Instance.AddCoins(5);
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://www.studio.example/games/privacy_policy.html");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.connectdots");
    }
    public void Exit()
    {
        ExitMenu.SetActive(true);
    }
    public void ExitYes()
    {
        Application.Quit();
    }
    public void ExitNo()
    {
        ExitMenu.SetActive(false);
    }
    public void OpenStore()
    {
        StoreMenu.SetActive(true);
        // Opening the store always lands on the character tab.
        SelectCharacter();
    }
    public void StoreToMain()
    {
        StoreMenu.SetActive(false);
    }
    public void OpenSetting()
    {
        settingPanel.SetActive(true);
    }
    public void CloseSetting()
    {
        settingPanel.SetActive(false);
    }
    public void SelectCharacter()
    {
        CharacterPanel.SetActive(true);
        ColorPanel.SetActive(false);
        inAppHintPanel.SetActive(false);
        inAppCoinsPanel.SetActive(false);
        characterSelectionBtn.interactable = false;
        colorSelectionBtn.interactable = true;
        inAppCoinBtn.interactable = true;
        inAppHintBtn.interactable = true;
    }
    public void SelectColor()
    {
        CharacterPanel.SetActive(false);
        ColorPanel.SetActive(true);
        inAppHintPanel.SetActive(false);
        inAppCoinsPanel.SetActive(false);
        characterSelectionBtn.interactable = true;
        colorSelectionBtn.interactable = false;
        inAppCoinBtn.interactable = true;
        inAppHintBtn.interactable = true;
    }
    public void InAppCoin()
    {
        // This tab can be reached while the store is hidden, so the store menu is opened first
        // when needed.
        if (!StoreMenu.activeSelf)
        {
            StoreMenu.SetActive(true);
        }
        CharacterPanel.SetActive(false);
        ColorPanel.SetActive(false);
        inAppHintPanel.SetActive(false);
        inAppCoinsPanel.SetActive(true);
        characterSelectionBtn.interactable = true;
        colorSelectionBtn.interactable = true;
        inAppCoinBtn.interactable = false;
        inAppHintBtn.interactable = true;
        // Closes the coin shortage popup, if it is shown, so it does not sit over the coin panel
        // it led to.
        HideHeartShortageAlert();
    }
    public void InAppHint()
    {
        if (!StoreMenu.activeSelf)
        {
            StoreMenu.SetActive(true);
        }
        CharacterPanel.SetActive(false);
        ColorPanel.SetActive(false);
        inAppHintPanel.SetActive(true);
        inAppCoinsPanel.SetActive(false);
        characterSelectionBtn.interactable = true;
        colorSelectionBtn.interactable = true;
        inAppCoinBtn.interactable = true;
        inAppHintBtn.interactable = false;
    }
    public void ShowCoinShortage()
    {
        coinShortagePanel.SetActive(true);
        // The Animator is taken from a child and the clip is played by its name, so the Animator
        // needs a state with that same name.
        coinShortagePanel.GetComponentInChildren<Animator>().Play(showMenuPanel.name);
    }
    public void HideHeartShortageAlert()
    {
        if (coinShortagePanel.activeSelf)
        {
            // The hide coroutine runs only when the panel is active. Otherwise nothing happens.
            StartCoroutine(CRHideHeartShortageAlert());
        }
    }
    IEnumerator CRHideHeartShortageAlert()
    {
        coinShortagePanel.GetComponentInChildren<Animator>().Play(hideMenuPanel.name);
        // Waits for the hide clip's length before deactivating. For example, a 0.5 s clip keeps
        // the panel active for 0.5 s so the animation can finish.
        yield return new WaitForSeconds(hideMenuPanel.length);
        coinShortagePanel.SetActive(false);

    }

    public void ShowCoinRewardedPanel()
    {
        coinsRewardPanel.SetActive(true);
        coinsRewardPanel.GetComponentInChildren<Animator>().Play(showMenuPanel.name);
    }

    public void HideCoinRewardedPanel()
    {
        // Unlike the shortage alert, this does not check whether the panel is active first.
        StartCoroutine(CRHideCoinRewardedPanel());
    }
    IEnumerator CRHideCoinRewardedPanel()
    {
        coinsRewardPanel.GetComponentInChildren<Animator>().Play(hideMenuPanel.name);
        yield return new WaitForSeconds(hideMenuPanel.length);
        coinsRewardPanel.SetActive(false);

    }

    public void ShowHintRewardedPanel()
    {
        hintRewardPanel.SetActive(true);
        hintRewardPanel.GetComponentInChildren<Animator>().Play(showMenuPanel.name);
    }

    public void HideHintRewardedPanel()
    {
        StartCoroutine(CRHideHintRewardedPanel());
    }
    /// <summary>
    /// Uses the same timing as the coin reward popup: play the hide clip, wait its length, then
    /// deactivate.
    /// </summary>
    IEnumerator CRHideHintRewardedPanel()
    {
        hintRewardPanel.GetComponentInChildren<Animator>().Play(hideMenuPanel.name);
        yield return new WaitForSeconds(hideMenuPanel.length);
        hintRewardPanel.SetActive(false);

    }
}
