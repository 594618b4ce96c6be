/*
 * Builds a menu scene without a display and drives it through text. Build creates the
 * MainMenuHandler with its panels, tab buttons, coins text and animated pop-ups. It then adds the
 * coin, sound and ad managers and sends all four Awake, which sets their static Instance fields.
 * Send broadcasts a message by name, Press turns a typed line into a clock advance or a handler
 * call, and Screen renders the state as text. Build has to run first, since the other three read
 * the behaviours array and those Instance fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SgLib;

public static class Scene
{
    /// <summary>
    /// Every panel made by Panel, in creation order, which is also the order in which Screen lists
    /// the shown ones.
    /// </summary>
    static readonly List<GameObject> panels = new();
    static MonoBehaviour[] behaviours;

    static GameObject Panel(string name, bool active, GameObject parent = null)
    {
        // With a parent, the panel counts as shown only while the parent is active too, as with
        // the StoreMenu children below.
        var panel = new GameObject(name, parent);
        panel.SetActive(active);
        panels.Add(panel);
        return panel;
    }

    static GameObject PopUp(string name)
    {
        // Pop-ups start hidden, and Screen prints their Animator's state in parentheses, e.g.
        // "coinShortagePanel (Show)".
        var popUp = Panel(name, false);
        popUp.AddComponent<Animator>();
        return popUp;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        // Objects made here are not in panels, so Screen never lists them as shown.
        return new GameObject(name).AddComponent<T>();
    }

    public static MainMenuHandler Build()
    {
        // Cleared because Build runs again for every test and would otherwise also list the
        // previous scene's panels.
        panels.Clear();
        var menu = Add<MainMenuHandler>("MainMenuHandler");
        menu.MainMenu = Panel("MainMenu", true);
        menu.ExitMenu = Panel("ExitMenu", true);
        menu.StoreMenu = Panel("StoreMenu", true);
        menu.CharacterPanel = Panel("CharacterPanel", false, menu.StoreMenu);
        menu.ColorPanel = Panel("ColorPanel", false, menu.StoreMenu);
        menu.inAppHintPanel = Panel("inAppHintPanel", false, menu.StoreMenu);
        menu.inAppCoinsPanel = Panel("inAppCoinsPanel", false, menu.StoreMenu);
        menu.settingPanel = Panel("settingPanel", false);
        menu.characterSelectionBtn = Add<Button>("characterSelectionBtn");
        menu.colorSelectionBtn = Add<Button>("colorSelectionBtn");
        menu.inAppCoinBtn = Add<Button>("inAppCoinBtn");
        menu.inAppHintBtn = Add<Button>("inAppHintBtn");
        menu.coinsText = Add<Text>("coinsText");
        menu.coinShortagePanel = PopUp("coinShortagePanel");
        menu.coinsRewardPanel = PopUp("coinsRewardPanel");
        menu.hintRewardPanel = PopUp("hintRewardPanel");
        menu.showMenuPanel = new AnimationClip { name = "Show", length = 0.5f };
        menu.hideMenuPanel = new AnimationClip { name = "Hide", length = 0.5f };
        var coins = Add<CoinsManager>("CoinsManager");
        // The balance Screen reports as saved while no "Coins" key is stored.
        coins.initialCoins = 100;
        var sound = Add<SoundManager>("SoundManager");
        sound.background = new AudioClip { name = "background" };
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        // Send walks this array in order, so MainMenuHandler receives each message before the
        // three managers.
        behaviours = new MonoBehaviour[] { menu, coins, sound, Add<AdManager>("AdManager") };
        // Sent by hand because the engine here runs no Awake when a component is added.
        Send("Awake");
        return menu;
    }

    public static void Send(string message)
    {
        foreach (var behaviour in behaviours)
        {
            behaviour.SendMessage(message);
        }
    }

    public static void Press(string line)
    {
        // Only public instance methods declared on MainMenuHandler itself match, so inherited ones
        // such as SendMessage cannot be typed.
        var handler = typeof(MainMenuHandler).GetMethod(line, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        // "wait 0.5" advances the clock by 0.5 s. "wait abc" fails to parse, then finds no method
        // of that name and prints the hint.
        if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), out var seconds))
        {
            Time.Advance(seconds);
        }
        else if (handler != null)
        {
            handler.Invoke(MainMenuHandler.Instance, null);
        }
        else
        {
            Console.WriteLine("Type a handler's name or wait SECONDS.");
        }
    }

    public static string Screen()
    {
        var menu = MainMenuHandler.Instance;
        var tabs = new[] { menu.characterSelectionBtn, menu.colorSelectionBtn, menu.inAppCoinBtn, menu.inAppHintBtn };
        var music = SoundManager.Instance.musicSource;
        // Only panels active up their parent chain are listed. "saved" falls back to initialCoins
        // when no Coins key exists, and music names its clip only while playing, e.g. "music:
        // background (loop)".
        return "on: " + string.Join(", ", panels.Where(panel => panel.activeInHierarchy).Select(panel => panel.name + (panel.GetComponentInChildren<Animator>() is Animator animator ? " (" + animator.state + ")" : "")))
            + "; disabled: " + string.Join(", ", tabs.Where(tab => !tab.interactable).Select(tab => tab.gameObject.name))
            + "\ncoins text: " + menu.coinsText.text + ", saved: " + PlayerPrefs.GetInt("Coins", CoinsManager.Instance.initialCoins)
            + ", banner: " + (AdManager.Instance.bannerShown ? "on" : "off")
            + ", music: " + (music.isPlaying ? music.clip.name + (music.loop ? " (loop)" : "") : "off");
    }
}
