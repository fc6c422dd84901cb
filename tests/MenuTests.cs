/*
 * Exercises the menu scene the way a player would. Each test starts on the start screen that
 * GameTest launches and clicks named buttons through Host. It then reads the result from the
 * described screen lines or from the saved PlayerPrefs. Progress is arranged before the first
 * click, either through Complete or by editing Fighters, so the screens built afterwards reflect
 * it. Relaunch keeps only the prefs file, so assertions after it show what survives a restart. A
 * path such as Canvas/stageUI/... names the panel on show, so a missing line means that control is
 * hidden.
 */
using SgLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LaunchSeedsTheSavesAndALaterLaunchKeepsProgressAndTakesNewTuning()
    {
        // The ads line comes from the captured console, because the constructor sends Console
        // output into console before Host.Start runs.
        Assert.Contains("ad: ads initialized", console.ToString());
        // A first launch seeds ten fighters and three bosses into PlayerPrefs as JSON, along with
        // two of each under KEY_HEAL and KEY_MANA.
        Assert.Equal(10, JsonUtility.FromJson<ListChar>(PlayerPrefs.GetString(KEY.KEY_CHAR)).charList.Count);
        Assert.Equal(3, JsonUtility.FromJson<ListBoss>(PlayerPrefs.GetString(KEY.KEY_BOSS)).listBoss.Count);
        Assert.Equal(3, StageController.Instance.listStage.listPlanet.Count);
        Assert.Equal(2, PlayerPrefs.GetInt(KEY.KEY_HEAL));
        Assert.Equal(2, PlayerPrefs.GetInt(KEY.KEY_MANA));
        // Completing map 0 of planet 0 saves progress that the relaunch must keep.
        Complete(1);
        ListChar saved = JsonUtility.FromJson<ListChar>(PlayerPrefs.GetString(KEY.KEY_CHAR));
        // Version 0 makes the saved roster older than the launched one. The price is changed so
        // the launch can be seen replacing tuning, while isLocked and stateLevel stand in for
        // earned progress.
        saved.version = 0;
        saved.charList[1].price = 1;
        saved.charList[1].isLocked = false;
        saved.charList[1].stateLevel = LEVEL.SUPER;
        PlayerPrefs.SetString(KEY.KEY_CHAR, JsonUtility.ToJson(saved));

        Relaunch();

        // Saved progress survives the relaunch: map 1 of the first planet is still unlocked, and
        // the first planet still has four stages.
        Assert.Equal(State.UNLOCKED, StageController.Instance.listDataPlanet.listDataPlanet[0].listMap[1].state);
        Assert.Equal(2, StageController.Instance.numDauDo);
        Assert.Equal(2, StageController.Instance.numDauXanh);
        Assert.Equal(4, StageController.Instance.listStage.listPlanet[0].listStage.Count);
        // The old roster is raised to version 1. The price goes back to 500, but the unlock and
        // the SUPER level are kept, so the upgrade takes new tuning without wiping progress.
        Assert.Equal(1f, CharacterData.Instance.listChar.version);
        Assert.Equal(500f, Fighters[1].price);
        Assert.False(Fighters[1].isLocked);
        Assert.Equal(LEVEL.SUPER, Fighters[1].stateLevel);
    }

    [Fact]
    public void PlayShowsTheFirstPlanetInTheMiddleWithItsPercent()
    {
        // With one of the planet's four maps completed, the percent bar and text read 25 (1 of 4).
        Complete(1);
        Click("PlayBtnClicked");
        Assert.Equal("Canvas/stageUI/numUniversalTxt: text=\"Universal 1\"", Line("Canvas/stageUI/numUniversalTxt"));
        // The planet in view sits at x 0 and the others at x 8; the second planet's button is
        // tinted nearly black.
        Assert.Equal(new[] { "simpleBtn(Clone): sprite=earthSprite[0] pos=(0, 0)", "simpleBtn(Clone): sprite=earthSprite[1] color=(0.09, 0.09, 0.09, 1) pos=(8, 0)",
            "simpleBtn(Clone): sprite=earthSprite[2] pos=(8, 0)" }, Lines("simpleBtn(Clone)"));
        Assert.Equal("Canvas/stageUI/percentComplete: value=25/100", Line("Canvas/stageUI/percentComplete"));
        Assert.Equal("Canvas/stageUI/percentTxt: text=\"25%\"", Line("Canvas/stageUI/percentTxt"));
        // The start panel is hidden once the planet view opens.
        Assert.Null(Line("Canvas/startUI/PlayBtnClicked"));
    }

    [Fact]
    public void SlidingWalksThePlanetsAndBackReturnsToTheStart()
    {
        Click("PlayBtnClicked");
        // Each slide left moves one planet on, and the first planet's button moves to x -8.
        Click("SlideLeft");
        Assert.Contains("Universal 2", Line("Canvas/stageUI/numUniversalTxt"));
        Assert.Equal("simpleBtn(Clone): sprite=earthSprite[0] pos=(-8, 0)", Lines("simpleBtn(Clone)")[0]);
        Assert.NotNull(Line("Canvas/stageUI/SlideRight"));
        Click("SlideLeft");
        Assert.Contains("Universal 3", Line("Canvas/stageUI/numUniversalTxt"));
        // On the third and last planet the left arrow is hidden and so is SelectBtn; both come
        // back one planet to the right.
        Assert.Null(Line("Canvas/stageUI/SlideLeft"));
        Assert.Null(Line("Canvas/stageUI/SelectBtn"));
        Click("SlideRight");
        Assert.NotNull(Line("Canvas/stageUI/SelectBtn"));
        // spr shows the sprite of the planet in view, planet[1] for the second.
        Assert.Equal("Canvas/stageUI/spr: sprite=planet[1] pos=(0, 0)", Line("Canvas/stageUI/spr"));
        // Back returns to the start panel and removes the planet view.
        Click("BackBtnClicked");
        Assert.NotNull(Line("Canvas/startUI/PlayBtnClicked"));
        Assert.Null(Line("Canvas/stageUI/spr"));
        // After leaving from the third planet, reopening starts again at the first: SelectBtn
        // shows and the buttons are back at 0, 8, 8.
        Click("PlayBtnClicked");
        Click("SlideLeft");
        Click("SlideLeft");
        Click("BackBtnClicked");
        Click("PlayBtnClicked");
        Assert.NotNull(Line("Canvas/stageUI/SelectBtn"));
        Assert.EndsWith("pos=(0, 0)", Lines("simpleBtn(Clone)")[0]);
        Assert.EndsWith("pos=(8, 0)", Lines("simpleBtn(Clone)")[1]);
        Assert.EndsWith("pos=(8, 0)", Lines("simpleBtn(Clone)")[2]);
    }

    [Fact]
    public void TheStageMapNumbersStagesLocksTheRestAndDoesNotStack()
    {
        Click("PlayBtnClicked");
        Click("SelectBtn");
        // Each stage of the planet gets a cloned stageBtn[i] under contentStage, and btn1 is its
        // button.
        const string group = "Canvas/mapUI/contentStage/stageBtn[";
        // Only stage 1 is open at launch. The later stages are disabled and show a lock.
        Assert.Equal(group + "0](Clone)/btn1: sprite=stage[0][0] button", Line(group + "0](Clone)/btn1"));
        Assert.Contains("text=\"1\"", Line(group + "0](Clone)/btn1/numStageTxt"));
        Assert.Equal(group + "1](Clone)/btn1: sprite=stage[0][0] button disabled", Line(group + "1](Clone)/btn1"));
        Assert.NotNull(Line(group + "1](Clone)/btn1/lockImg"));
        // The fourth stage uses the planet's second stage sprite and a boss image instead of the
        // lock.
        Assert.Equal(group + "3](Clone)/btn1: sprite=stage[0][1] button disabled", Line(group + "3](Clone)/btn1"));
        Assert.NotNull(Line(group + "3](Clone)/btn1/bossImg"));
        Assert.Null(Line(group + "3](Clone)/btn1/lockImg"));
        Click("BackBtnMapClicked");
        Click("SlideLeft");
        Click("SelectBtn");
        // After going back and opening another planet's map there are exactly four btn1 buttons.
        // The earlier planet's buttons are replaced, not added to.
        Assert.Equal(4, Screen.Split("/btn1: ").Length - 1);
        Assert.Contains("Universal 2", Line("Canvas/mapUI/numPlanetTxt"));
    }

    [Fact]
    public void TappingAStageShowsItsInfoAndChoosesThePlanetsBoss()
    {
        // Three completed maps leave the fourth, the boss stage, open to tap.
        Complete(3);
        Click("PlayBtnClicked");
        Click("SelectBtn");
        Click("btn1", 0);
        Assert.Contains("text=\"Stage 1\"", Line("Canvas/mapUI/popupMapInfo/numMapTxt"));
        // Stage 1 has no boss image, and its background comes from planet 0, map 0.
        Assert.Null(Line("Canvas/mapUI/popupMapInfo/bossMapInfoImg"));
        Assert.Equal("Canvas/mapUI/popupMapInfo/bgMapInfoImg: sprite=mainBG[0][0]", Line("Canvas/mapUI/popupMapInfo/bgMapInfoImg"));
        Assert.Equal("Canvas/mapUI/popupMapInfo/starsListInfo[0]: sprite=star", Line("Canvas/mapUI/popupMapInfo/starsListInfo[0]"));
        // Opening a stage also picks the planet's first boss as currentBoss.
        Assert.Same(CharacterData.Instance.dataBoss.listBoss[0], CharacterData.Instance.currentBoss);
        // While the popup is open, the stage buttons and the back button do not respond, so the
        // popup must be closed first.
        Assert.False(Host.Click("btn1", 3));
        Assert.False(Host.Click("BackBtnMapClicked"));
        Click("ClosePopupMapInfo");
        Click("btn1", 3);
        Assert.Contains("text=\"Stage 4\"", Line("Canvas/mapUI/popupMapInfo/numMapTxt"));
        // Stage 4 shows boss 0 and its own background, and its third star is drawn black.
        Assert.Equal("Canvas/mapUI/popupMapInfo/bossMapInfoImg: sprite=boss[0]", Line("Canvas/mapUI/popupMapInfo/bossMapInfoImg"));
        Assert.Equal("Canvas/mapUI/popupMapInfo/bgMapInfoImg: sprite=mainBG[0][3]", Line("Canvas/mapUI/popupMapInfo/bgMapInfoImg"));
        Assert.Contains("color=(0, 0, 0, 1)", Line("Canvas/mapUI/popupMapInfo/starsListInfo[2]"));
    }

    [Fact]
    public void ChoosingAFighterWalksTheUnlockedOnesBothWays()
    {
        // Fighters 0, 2 and 5 are unlocked, and fighter 5 is raised to CHAMP so the chooser's art
        // for that level can be checked.
        Fighters[2].isLocked = false;
        Fighters[5].isLocked = false;
        Fighters[5].stateLevel = LEVEL.CHAMP;
        Click("PlayBtnClicked");
        Click("SelectBtn");
        Click("btn1");
        Click("LoadPopUpChoose");
        // The chooser opens on fighter 0 in form 0, with no underKi shown.
        Assert.Equal("Canvas/choosePlayerUI/playerAvatar: sprite=avatarFullPlayer[0][0]", Line("Canvas/choosePlayerUI/playerAvatar"));
        Assert.Null(Line("Canvas/choosePlayerUI/underKi"));
        // Right skips locked fighters: 0, then 2, then 5, shown as Fighter 3 and Fighter 6.
        Click("ChangePlayerRight");
        Assert.Contains("Fighter 3", Line("Canvas/choosePlayerUI/namePlayerTxt"));
        Click("ChangePlayerRight");
        Assert.Contains("Fighter 6", Line("Canvas/choosePlayerUI/namePlayerTxt"));
        // A CHAMP fighter shows full avatar form 1 and kiPlayer[2].
        Assert.Equal("Canvas/choosePlayerUI/playerAvatar: sprite=avatarFullPlayer[5][1]", Line("Canvas/choosePlayerUI/playerAvatar"));
        Assert.Equal("Canvas/choosePlayerUI/frontKi: sprite=kiPlayer[2]", Line("Canvas/choosePlayerUI/frontKi"));
        // Past the last unlocked fighter, right wraps to Fighter 1, and left wraps back to Fighter
        // 6.
        Click("ChangePlayerRight");
        Assert.Contains("Fighter 1", Line("Canvas/choosePlayerUI/namePlayerTxt"));
        Click("ChangePlayerLeft");
        Assert.Contains("Fighter 6", Line("Canvas/choosePlayerUI/namePlayerTxt"));
        // Whichever fighter is left on screen becomes currentChar.
        Assert.Same(Fighters[5], CharacterData.Instance.currentChar);
    }

    [Fact]
    public void SettingsDriveTheMusicAndSoundAndKeepTheVolume()
    {
        AudioSource music = SoundManager.Instance.AudioSource;
        Click("OpenSettingUI");
        // Host.Set moves the slider, and the music volume follows at once.
        Assert.True(Host.Set("musicSld", 0.3f));
        Assert.Equal(0.3f, music.volume, 3);
        // Mute and unmute need a short wait to take effect. Unmute goes to 1, not to the slider
        // value.
        Click("MuteMusic");
        Wait(0.05f);
        Assert.Equal(0f, music.volume);
        Click("UnMuteMusic");
        Wait(0.05f);
        Assert.Equal(1f, music.volume);
        // Only a value stored with SaveMusicValue is kept across a launch.
        Host.Set("musicSld", 0.4f);
        Click("SaveMusicValue");
        // With sound toggled off, the click still plays its coin clip, but muted.
        Click("ToggleSound");
        Click("ButtonClickSound");
        Assert.Contains("audio SoundManager: clip=coin volume=1 mute=true", Screen);
        // Toggling music mutes the background clip and keeps the saved 0.4.
        Click("ToggleMusic");
        Assert.Contains("audio SoundManager: clip=background volume=0.4 mute=true", Screen);
        Click("HideSettingUI");
        Assert.Null(Line("Canvas/settingUI/musicSld"));
        // The saved volume is read back on the next launch.
        Relaunch();
        Assert.Equal(0.4f, SoundManager.Instance.AudioSource.volume, 3);
    }

    [Fact]
    public void SceneChangesKeepTheManagersAndStopTheMenuMusic()
    {
        // Held so the test can show that the same CharacterData survives two scene loads.
        CharacterData data = CharacterData.Instance;
        // The shop scene has its ShopManager but no UIManager.
        Click("LoadShopSceen");
        Assert.NotNull(ShopManager.Instance);
        Assert.Null(UIManager.Instance);
        Click("LoadSceenMenu");
        Click("PlayBtnClicked");
        Click("SelectBtn");
        Click("btn1");
        Click("LoadPopUpChoose");
        // The listener is invoked directly so the music can be checked before any time runs: it
        // has already stopped. The play scene's PlayerControl appears only after the wait.
        GameObject.Find("LoadSceenPlay").GetComponent<Button>().onClick.Invoke();
        Assert.False(SoundManager.Instance.AudioSource.isPlaying);
        Wait(0.05f);
        Assert.NotNull(PlayerControl.Instance);
        Assert.Same(data, CharacterData.Instance);
        // The play scene plays its own bgInGame clip.
        Assert.Contains("clip=bgInGame", Screen);
    }
}
