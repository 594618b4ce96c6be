/*
 * xUnit tests drive the scene through Scene and check the Screen text, PlayerPrefs and console
 * output. The constructor runs before each test. It clears PlayerPrefs and
 * MainMenuHandler.Instance, rebuilds the scene, which resends Awake, and redirects Console so that
 * printed page openings can be read back. Most tests send Start themselves, so they can first set
 * saved values or states that Start should see.
 */
using System;
using System.IO;
using SgLib;
using UnityEngine;
using Xunit;

// One class: the tests share the engine's static state.
public class MainMenuTests
{
    readonly MainMenuHandler menu;
    readonly StringWriter opened = new();

    public MainMenuTests()
    {
        PlayerPrefs.DeleteAll();
        // Without this reset, the rebuilt handler would be a second copy, which
        // SecondCopyDestroysItsGameObject expects to be destroyed.
        MainMenuHandler.Instance = null;
        menu = Scene.Build();
        // Redirected after Build so that only output from the test's own calls, such as "Opens
        // ..." lines, lands in opened.
        Console.SetOut(opened);
    }

    [Fact]
    public void StartShowsBannerCoinsAndMusic()
    {
        Scene.Send("Start");
        // With PlayerPrefs cleared, both coin values fall back to initialCoins 100, only MainMenu
        // is shown and no tab is disabled.
        Assert.Equal("on: MainMenu; disabled: \ncoins text: 100, saved: 100, banner: on, music: background (loop)", Scene.Screen());
    }

    // Presses as typed into the example, and the screen after each.
    [Theory]
    [InlineData("PlayButton", ";")]
    [InlineData("Exit,ExitNo", "MainMenu, ExitMenu;|MainMenu;")]
    [InlineData("OpenSetting,CloseSetting", "MainMenu, settingPanel;|MainMenu;")]
    [InlineData("OpenStore,SelectColor,StoreToMain,InAppHint", "MainMenu, StoreMenu, CharacterPanel; disabled: characterSelectionBtn\n|MainMenu, StoreMenu, ColorPanel; disabled: colorSelectionBtn\n|MainMenu;|MainMenu, StoreMenu, inAppHintPanel; disabled: inAppHintBtn\n")]
    [InlineData("ShowCoinShortage,InAppCoin,wait 0.5,InAppCoin", "MainMenu, coinShortagePanel (Show);|MainMenu, StoreMenu, inAppCoinsPanel, coinShortagePanel (Hide); disabled: inAppCoinBtn\n|MainMenu, StoreMenu, inAppCoinsPanel;|MainMenu, StoreMenu, inAppCoinsPanel;")]
    [InlineData("ShowCoinRewardedPanel,HideCoinRewardedPanel,wait 0.25,wait 0.25", "MainMenu, coinsRewardPanel (Show);|MainMenu, coinsRewardPanel (Hide);|MainMenu, coinsRewardPanel (Hide);|MainMenu;")]
    [InlineData("ShowHintRewardedPanel,HideHintRewardedPanel,wait 0.5", "MainMenu, hintRewardPanel (Show);|MainMenu, hintRewardPanel (Hide);|MainMenu;")]
    public void PressesShowTheirPanels(string presses, string screens)
    {
        Scene.Send("Start");
        var lines = presses.Split(',');
        for (var step = 0; step < lines.Length; step++)
        {
            Scene.Press(lines[step]);
            // The screens are split on '|', one per press, and only a prefix is compared. Entries
            // ending in ';' check just the shown panels, and those ending in a newline also check
            // the disabled tabs. For example, after "wait 0.5" coinShortagePanel no longer
            // appears.
            Assert.StartsWith("on: " + screens.Split('|')[step], Scene.Screen());
        }
    }

    [Fact]
    public void StartShowsSavedBalance()
    {
        PlayerPrefs.SetInt("Coins", 42);
        Scene.Send("Start");
        Assert.Equal("42", menu.coinsText.text);
    }

    [Theory]
    [InlineData(1, SoundManager.MusicStates.On)]
    [InlineData(0, SoundManager.MusicStates.Off)]
    public void MusicStaysOffWhenSwitchedOff(int savedOff, SoundManager.MusicStates state)
    {
        // Each row sets only one of the two switches and both expect no music, so either one alone
        // has to keep it off.
        PlayerPrefs.SetInt("MusicOff", savedOff);
        SoundManager.Instance.MusicState = state;
        Scene.Send("Start");
        Assert.EndsWith("music: off", Scene.Screen());
    }

    [Fact]
    public void SecondCopyDestroysItsGameObject()
    {
        var copy = new GameObject("Copy").AddComponent<MainMenuHandler>();
        copy.SendMessage("Awake");
        // The implicit bool conversion gives false once the object has been flagged as destroyed.
        Assert.False(copy.gameObject);
        Assert.Same(menu, MainMenuHandler.Instance);
    }

    [Fact]
    public void PagesOpenAndSocialOnesAddCoins()
    {
        menu.Facebook();
        menu.Instagram();
        menu.PrivacyPolicy();
        menu.RateUs();
        Assert.Matches("facebook.*\n.*instagram.*\n.*privacy_policy.*\n.*play.google", opened.ToString());
        // The default of 0 shows the key was actually written, and 110 is 10 above the initial
        // 100.
        Assert.Equal(110, PlayerPrefs.GetInt("Coins", 0));
    }

    [Fact]
    public void ExitYesQuits()
    {
        var quit = false;
        Application.quitting += () => quit = true;
        menu.ExitYes();
        Assert.True(quit);
    }
}
