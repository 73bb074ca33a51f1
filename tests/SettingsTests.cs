using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void EachScreenShowsItsPanelAndHidesTheOthers()
    {
        World.Settings();
        ScreenManager screens = World.Find<ScreenManager>("ScreenManager");
        screens.KeybindScreen();
        Assert.Equal((false, true, false), Shown(screens));
        screens.MainScreen();
        Assert.Equal((true, false, false), Shown(screens));
        screens.ResolutionScreen();
        Assert.Equal((false, false, true), Shown(screens));
    }

    private static (bool, bool, bool) Shown(ScreenManager screens)
    {
        return (screens.mainScreen.activeSelf, screens.keybindScreen.activeSelf, screens.resolutionScreen.activeSelf);
    }

    [Fact]
    public void AssignBindsTheNextHeldKeyAndALaterAssignDropsThePendingOne()
    {
        World.Settings();
        KeyManager keys = KeyManager.instance;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        keys.AssignLeftKey();
        Input.Press(KeyCode.J);
        Engine.Step(World.Frame);
        Input.Release(KeyCode.J);
        Input.Press(KeyCode.A);
        Assert.Equal(KeyCode.J, keys.bindings.keybindingChecks[2].keyCode);
        Assert.Contains("J key chosen", log.ToString());
        Assert.False(keys.GetKey(KeyBindingActions.Left));
        Input.Release(KeyCode.A);

        keys.AssignUpKey();
        keys.AssignDownKey();
        Input.Press(KeyCode.K);
        Engine.Step(World.Frame);
        Assert.Equal((KeyCode.W, KeyCode.K), (keys.GetKeyForAction(KeyBindingActions.Up), keys.GetKeyForAction(KeyBindingActions.Down)));
        Assert.True(keys.GetKey(KeyBindingActions.Down));
        Input.Release(KeyCode.K);
        Assert.True(keys.GetKeyUp(KeyBindingActions.Down));
        Engine.Step(World.Frame);
        Assert.False(keys.GetKeyUp(KeyBindingActions.Down));
        Input.Press(KeyCode.K);
        Assert.True(keys.GetKeyDown(KeyBindingActions.Down));
        Engine.Step(World.Frame);
        Assert.False(keys.GetKeyDown(KeyBindingActions.Down));
    }

    [Fact]
    public void KeybindLabelShowsTheBoundKey()
    {
        World.Settings();
        World.Find<ScreenManager>("ScreenManager").KeybindScreen();
        Engine.Step(World.Frame);
        Text label = GameObject.Find("Up").transform.GetChild(0).GetComponent<Text>();
        Assert.Equal("Up: W", label.text);
        KeyManager.instance.AssignUpKey();
        Input.Press(KeyCode.I);
        World.Run(2 * World.Frame);
        Assert.Equal("Up: I", label.text);
    }

    [Fact]
    public void PresetsSetTheScreenSizeAndFullscreenTogglesAtThatSize()
    {
        World.Settings();
        ResolutionManager resolution = World.Find<ResolutionManager>("ResolutionManager");
        resolution.Set1440x900();
        Assert.Equal((1440, 900, true), (Screen.width, Screen.height, Screen.fullScreen));
        resolution.SetFullscreen();
        Assert.Equal((1440, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        resolution.SetFullscreen();
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void SettingsAndKeyManagerOutliveSceneLoadsAndASecondKeyManagerGoes()
    {
        World.Settings();
        Settings settings = World.Find<Settings>("SettingsManager");
        KeyManager first = KeyManager.instance;
        settings.FlipInfinite();
        Assert.True(settings.infinite);
        SceneManager.LoadScene("MainScene");
        Engine.Step(World.Frame);
        Assert.Same(settings, World.Find<Settings>("SettingsManager"));
        Assert.Same(first, World.Find<KeyManager>("InputManager"));
        new GameObject("Second InputManager") { tag = "InputManager" }.AddComponent<KeyManager>();
        Engine.Step(World.Frame);
        Assert.Null(GameObject.Find("Second InputManager"));
        Assert.Same(first, KeyManager.instance);
        settings.FlipInfinite();
        Assert.False(settings.infinite);
    }

    [Fact]
    public void PlayLoadsTheFightAndQuitEndsTheApplication()
    {
        World.Settings();
        GameOverScene buttons = World.Find<GameOverScene>("Buttons");
        buttons.LoadGameScene();
        Engine.Step(World.Frame);
        Assert.Equal("MainScene", World.Scene());
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
        buttons.EndGame();
        Assert.True(Application.hasQuit);
    }
}
