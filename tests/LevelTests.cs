using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelTests
{
    static StartGameScript Menus => Get<StartGameScript>("UIManager");

    [Fact]
    public void LevelShowsItsTextsDescriptionOnceAndItsMenus()
    {
        Open("Level3", () => PlayerPrefs.SetInt("LanguageIteam", 2));
        Wait(0.1f);
        Assert.Equal("Level3", Text("LevelName"));
        Assert.Equal("레벨 맵", Text("LevelMapText"));
        Assert.True(Find("DescriptionPanel").activeSelf);
        Assert.StartsWith("빈 발판", Text("DescriptionText"));
        Run("click CloseDescription");
        Assert.False(Find("DescriptionPanel").activeSelf);
        Run("click OpenInventory");
        Assert.True(Menus.isMenuOpen);
        Run("mouse 100 100", "press");
        Assert.False(Menus.isMenuOpen);
        Run("click Menu");
        Assert.True(Get<Animator>("ContentPanel").GetBool("isHidden"));
        Application.LoadLevel("Level3");
        Wait(0.1f);
        Assert.False(Find("DescriptionPanel").activeSelf);
    }

    [Fact]
    public void LeavingPausesBehindAskingNoResumesYesLeaves()
    {
        Open("Level1");
        Run("click Play", "click LevelMap");
        Assert.True(Find("SureToWantExit").activeSelf);
        Assert.Equal(0, Ball.thrust);
        Run("click No");
        Assert.Equal(2, Ball.thrust);
        Run("click Home", "click Yes");
        Assert.Equal("StartScreen", Scene);
        Open("Level1");
        Run("key Escape");
        Assert.True(Find("SureToWantExit").activeSelf);
        Run("click LevelMap", "click Yes");
        Assert.Equal("World1", Scene);
    }

    [Fact]
    public void RefreshPausesThenNoResumesAndYesReloads()
    {
        Open("Level1");
        Run("click Play", "wait 1", "click Refresh");
        Assert.True(Find("SureToWantRefresh").activeSelf);
        Assert.Equal(0, Ball.thrust);
        Run("click NoR");
        Assert.Equal(2, Ball.thrust);
        Run("click Refresh", "click YesR", "wait 0.1");
        Assert.Equal("Level1", Scene);
        Assert.False(Ball.islevelPlayable);
        Assert.Equal(0, Ball.transform.position.x);
    }

    [Fact]
    public void InLevelSettingsPauseAndCloseByButtonOrEscape()
    {
        Open("Level1");
        Run("click Play", "click Setting");
        Assert.True(Find("SettingPanel").activeSelf);
        Assert.Equal(0, Ball.thrust);
        Run("click PreviousResolution", "click Close");
        Assert.False(Find("SettingPanel").activeSelf);
        Assert.Equal(2, Ball.thrust);
        Assert.Equal(1280, Screen.width);
        Run("click Setting", "key Escape");
        Assert.False(Find("SettingPanel").activeSelf);
    }

    [Fact]
    public void CameraMovesByKeysEdgesAndZoomAndFollowsTheBall()
    {
        Open("Level1");
        var manager = Get<UIManagerScript>("UIManager");
        Assert.True(manager.isCameraOnUser);
        Assert.False(manager.userCam.interactable);
        Run("key D");
        float x = Find("CameraTarget").transform.position.x;
        Assert.True(x > 0);
        Run("mouse 1910 540", "wait 0.5", "mouse 960 540");
        Assert.True(Find("CameraTarget").transform.position.x > x);
        Run("wait 1");
        float height = Camera.main.transform.position.y;
        Run("key PageDown", "wait 1");
        Assert.True(Camera.main.transform.position.y > height);
        Run("click BallCam", "click Play", "wait 2");
        Assert.False(manager.ballCam.interactable);
        Assert.Equal(Ball.transform.position.x, Camera.main.transform.position.x, 1.0);
        Run("click UserCam");
        Assert.True(manager.isCameraOnUser && manager.ballCam.interactable);
    }
}
