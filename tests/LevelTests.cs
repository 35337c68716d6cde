/*
 * Each test runs a level as the player would, through Game's helpers. Open clears every saved
 * value except the language count before loading, so a test sees only what it saves itself. The
 * test then drives the scene with clicks, keys, mouse moves and waits of real frames, and checks
 * UI objects, the ball's fields and the loaded scene. LevelTests covers a level's texts, menus,
 * pause dialogs, settings and camera. PlayTests covers placing parts, play and restart, falling
 * off, the goal and the ring. A paused ball reads thrust 0 and a resumed one reads 2.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class LevelTests
{
    /// <summary>
    /// The StartGameScript on the UIManager object, read to learn whether the inventory menu is
    /// open.
    /// </summary>
    static StartGameScript Menus => Get<StartGameScript>("UIManager");

    [Fact]
    public void LevelShowsItsTextsDescriptionOnceAndItsMenus()
    {
        // Language 2 is saved before the scene loads, so the level's texts come out in that
        // language, as the expected strings show.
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
        // A press at screen point (100, 100), outside the inventory's button, closes the open
        // menu.
        Run("mouse 100 100", "press");
        Assert.False(Menus.isMenuOpen);
        Run("click Menu");
        Assert.True(Get<Animator>("ContentPanel").GetBool("isHidden"));
        // The level is reloaded directly, without Open, so the saved values stay. The description
        // that was closed once then stays hidden, which is the "once" this test checks.
        Application.LoadLevel("Level3");
        Wait(0.1f);
        Assert.False(Find("DescriptionPanel").activeSelf);
    }

    [Fact]
    public void LeavingPausesBehindAskingNoResumesYesLeaves()
    {
        Open("Level1");
        // Clicking LevelMap during play brings up the exit question and stops the ball at thrust
        // 0. No lets it run again at thrust 2.
        Run("click Play", "click LevelMap");
        Assert.True(Find("SureToWantExit").activeSelf);
        Assert.Equal(0, Ball.thrust);
        Run("click No");
        Assert.Equal(2, Ball.thrust);
        // Home followed by Yes goes to StartScreen. The second half asks the same question with
        // Escape instead, and LevelMap followed by Yes goes to World1.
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
        // The ball runs for a second before Refresh, so YesR can be seen to put it back at x = 0
        // and no longer playable.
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
        // PowerUp is picked before Play, so the part creator has a part to move. Opening settings
        // must pause the ball and also leave isMoveOn false.
        Run("click PowerUp", "click Play", "click Setting");
        Assert.True(Find("SettingPanel").activeSelf);
        Assert.Equal(0, Ball.thrust);
        Assert.False(Get<PartCreator>("Part").isMoveOn);
        Run("click PreviousResolution", "click Close");
        Assert.False(Find("SettingPanel").activeSelf);
        Assert.Equal(2, Ball.thrust);
        // Open sets 1920×1080, so one step back in the resolution list followed by Close gives a
        // width of 1280.
        Assert.Equal(1280, Screen.width);
        Run("click Setting", "key Escape");
        Assert.False(Find("SettingPanel").activeSelf);
    }

    [Fact]
    public void CameraMovesByKeysEdgesAndZoomAndFollowsTheBall()
    {
        Open("Level1");
        var manager = Get<UIManagerScript>("UIManager");
        // The level starts with the camera on the player, and the button that selects that camera
        // is disabled while it is in use.
        Assert.True(manager.isCameraOnUser);
        Assert.False(manager.userCam.interactable);
        Run("key D");
        float x = Find("CameraTarget").transform.position.x;
        Assert.True(x > 0);
        // The mouse held at x = 1910, ten pixels from the right edge of the 1920-wide screen,
        // moves the camera target further right within half a second.
        Run("mouse 1910 540", "wait 0.5", "mouse 960 540");
        Assert.True(Find("CameraTarget").transform.position.x > x);
        Run("wait 1");
        float height = Camera.main.transform.position.y;
        // PageDown followed by a second of frames raises the camera, which is how the zoom is seen
        // here.
        Run("key PageDown", "wait 1");
        Assert.True(Camera.main.transform.position.y > height);
        Run("click BallCam", "click Play", "wait 2");
        Assert.False(manager.ballCam.interactable);
        // After two seconds on the ball camera, the camera's x is within one unit of the ball's x.
        Assert.Equal(Ball.transform.position.x, Camera.main.transform.position.x, 1.0);
        Run("click UserCam");
        Assert.True(manager.isCameraOnUser && manager.ballCam.interactable);
    }
}

public class PlayTests
{
    static PartCreator Creator => Get<PartCreator>("Part");

    [Fact]
    public void PartsArePlacedSelectedTurnedMovedAndDeleted()
    {
        Open("Level1");
        // Picking the PowerUp drops its count to 0 and closes the inventory. The count returns to
        // 1 when the part is deleted, so the level starts with one.
        Run("click CloseDescription", "click OpenInventory", "click PowerUp");
        Assert.Equal("0", Text("PowerUpCount"));
        Assert.False(Get<StartGameScript>("UIManager").isMenuOpen);
        Run("point Platform 2", "wait 0.1");
        var part = Find("Field_PowerUp(Clone)");
        // Pointing at Platform 2 already shows the part there, at x = 7, before the press places
        // it.
        Assert.Equal(7, part.transform.position.x);
        Run("press");
        // Placing the part changes the platform's layer and parents the part to FreePlatform 2.
        // Moving the part away sets the layer to 9.
        Assert.Equal(11, Find("Platform 2").layer);
        Assert.Equal("FreePlatform 2", part.transform.parent.name);
        // The part is selected, and "press 1" turns it 90 degrees about y. The Catapult helper
        // relies on the same command for each turn.
        Run("point Field_PowerUp(Clone)", "press", "press 1");
        Assert.True(Find("DeleteMove").activeSelf);
        Assert.Equal(90, part.transform.eulerAngles.y);
        Run("point ButtonMove", "press", "point Platform 1", "wait 0.1", "press");
        Assert.Equal(3, part.transform.position.x);
        Assert.Equal(9, Find("Platform 2").layer);
        Run("point Field_PowerUp(Clone)", "press", "point ButtonDelete", "press");
        Assert.False(part);
        Assert.Equal("1", Text("PowerUpCount"));
        // A second PowerUp is placed on Platform 1, and then PowerUp is clicked again. Only one
        // PowerUpController may end up under a cloned part.
        Run("click PowerUp", "point Platform 1", "press", "click PowerUp");
        Assert.Single(Object.FindObjectsOfType<PowerUpController>(), p => p.transform.parent.name.EndsWith("(Clone)"));
        // Clicking Jump while the ball runs leaves its count at 1.
        Run("click Play", "click Jump");
        Assert.Equal("1", Text("JumpCount"));
    }

    [Fact]
    public void PlayStartsTheBallAndRestartPutsItBack()
    {
        Open("Level1");
        Run("click Play", "wait 1");
        Assert.Equal(2, Ball.turn);
        Assert.Equal(2, Ball.thrust);
        Assert.True(Ball.transform.position.x > 0.5f);
        Assert.False(Find("Play").activeSelf);
        Run("click Restart");
        // Restart puts the ball back at (0, 0.5, 0) with turn 15 and every constraint frozen.
        Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
        Assert.Equal(15, Ball.turn);
        Assert.Equal(RigidbodyConstraints.FreezeAll, Ball.rb.constraints);
        Assert.True(Find("Play").activeSelf);
    }

    [Fact]
    public void BallFallingOffTheFieldRestarts()
    {
        // A catapult on Platform 1, turned three times, throws the ball off the field. Once the
        // ball is below y = -1, the level must restart within one second, which is 50 frames.
        Catapult(1, 3);
        WaitUntil(() => Ball.transform.position.y < -1);
        WaitUntil(() => !Ball.islevelPlayable, 1);
        Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
    }

    [Fact]
    public void GoalAfterTheRingUnlocksTheNextLevel()
    {
        Open("Level1");
        // In 3.5 seconds the ball passes the ring and reaches the goal. Two more seconds later
        // World1 is loaded, with level 2 unlocked, level 1 finished and Level2 saved as the last
        // level.
        Run("click Play", "wait 3.5");
        Assert.True(Get<ParticleSystem>("Stars").isPlaying);
        Assert.True(Get<AudioSource>("Goal").isPlaying);
        Assert.False(Get<Button>("Restart").interactable);
        Wait(2);
        Assert.Equal("World1", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("Level 2"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinishLevel 1"));
        Assert.Equal("Level2", PlayerPrefs.GetString("LastLevel"));
    }

    [Fact]
    public void GoalOfTheLastLevelOpensTheCredits()
    {
        // Level115's goal leads to the Credit scene rather than back to the map.
        Open("Level115");
        Run("click Play", "wait 5.5");
        Assert.Equal("Credit", Scene);
    }

    [Fact]
    public void GoalWithoutTheRingDoesNothing()
    {
        // The field action starts the ball at x = 8, so it reaches the goal without taking the
        // ring. Five seconds later the level is still loaded and Play is clickable again.
        OpenLevelWith("RingMissed", () => GameObject.Find("Ball_Default").transform.position = new Vector3(8, 0.5f, 0));
        Assert.Equal(8, Ball.transform.position.x);
        Run("click Play", "wait 5");
        Assert.Equal("RingMissed", Scene);
        Assert.True(Get<Button>("Play").interactable);
    }

    [Fact]
    public void RingHidesWithItsSoundAndReturnsOnRestart()
    {
        Open("Level1");
        Run("click Play", "wait 2.5");
        Assert.False(Get<MeshRenderer>("Ring").enabled);
        // The ring's sound plays from the ball's second AudioSource.
        Assert.Equal("Ring", Ball.GetComponents<AudioSource>()[1].clip.name);
        Assert.True(Ball.GetComponents<AudioSource>()[1].isPlaying);
        Run("click Restart");
        Assert.True(Get<MeshRenderer>("Ring").enabled);
    }

    [Fact]
    public void WallStopsTheBallWithTheHitSound()
    {
        Catapult(7, 1);
        // A catapult on Platform 7, turned once, throws the ball at a wall. Thrust drops to 0, and
        // the hit sound plays from the first AudioSource. The ball then stays put to three
        // decimals for a second, at about x = -4.5.
        WaitUntil(() => Ball.thrust == 0);
        Assert.True(Ball.GetComponents<AudioSource>()[0].isPlaying);
        float x = Ball.transform.position.x;
        Run("wait 1");
        Assert.Equal(x, Ball.transform.position.x, 3);
        Assert.Equal(-4.5f, x, 1);
    }
}
