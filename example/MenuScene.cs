/*
 * Registers the three scene builders and the shared resources, then builds the Menu scene: the
 * managers that outlive a scene, a UIManager whose panels and buttons all hang under one canvas,
 * and a StageManager with its stage-group prefabs. Each button is named after the method it calls,
 * so a typed "click NAME" reaches that method through Host.Click. The map popup and the
 * player-choice panel are marked as covering, which limits Host's taps to the front one while it
 * is active. AddResources runs once, at registration, while the scene builders run when their
 * scene is loaded.
 */
using System.Collections.Generic;
using System.Linq;
using SgLib;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The host's part: registers the scenes and the Resources prefabs, and builds each scene's objects
/// with the components and inspector values the scripts look up.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Host.Start calls this before it loads "Menu", so the Menu builder and all Resources prefabs
    /// are registered by then.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Shop1", Shop);
        Engine.AddScene("PlayTest", PlayTest);
        AddResources();
    }

    /// <summary>The managers that live across scenes; a copy made by a later Menu load removes itself.</summary>
    static void Managers()
    {
        // Data parses the JSON file from the Data folder beside the running program; each call to
        // JsonUtility.FromJson builds a new object, so each Menu load gets its own parsed lists.
        Add<StageController>(Obj("StageController"), s => s.listDataPlanet = Data<ListDataPlanet>("ListDataPlanet.json"));
        Add<CharacterData>(Obj("CharacterData"), c =>
        {
            c.listChar = Data<ListChar>("ListChar.json");
            c.dataBoss = Data<ListBoss>("ListBoss.json");
        });
        Add<SpriteManager>(Obj("SpriteManager"), s =>
        {
            // Sprites gives numbered placeholders: Sprites("circleSprite", 10) makes
            // circleSprite[0] to circleSprite[9].
            s.circleSprite = Sprites("circleSprite", 10);
            s.earthSprite = Sprites("earthSprite", 3);
            s.planet = Sprites("planet", 3);
            // Table makes rows of ArraySprite: Table("stage", 3, 2) gives three rows, row 0
            // holding stage[0][0] and stage[0][1].
            s.stage = Table("stage", 3, 2);
            // The background, input-board and boss-intro lists are set to empty lists, not null;
            // only the lists given a count hold sprites.
            s.backGround = new List<Sprite>();
            s.boss = Sprites("boss", 3);
            s.lockImg = Spr("lockImg");
            // The fighter tables here all have ten rows, as does listPlayerSound below; the boss
            // lists have three entries.
            s.avatarPlayer = Table("avatarPlayer", 10, 3);
            s.avatarFullPlayer = Table("avatarFullPlayer", 10, 3);
            s.skillPlayer = Table("skillPlayer", 10, 4);
            s.inputBoard = new List<Sprite>();
            s.avatarPlayerGame = Table("avatarPlayerGame", 10, 1);
            s.botBG = Sprites("botBG", 2);
            s.mountainBG = Sprites("mountainBG", 2);
            s.mainBG = Table("mainBG", 3, 4);
            s.objectList = Table("objectList", 3, 2);
            s.avatarBoardPlayer = Table("avatarBoardPlayer", 10, 3);
            s.avatarBoardBoss = Sprites("avatarBoardBoss", 3);
            s.introBossImg = new List<Sprite>();
            s.kiPlayer = Sprites("kiPlayer", 7);
        });
        Add<SoundManager>(Obj("SoundManager"), s =>
        {
            s.background = new AudioClip("background");
            s.bgInGame = new AudioClip("bgInGame");
            s.coin = new AudioClip("coin");
            s.button = new AudioClip("button");
            s.skill2 = new AudioClip("skill2");
            s.skill3 = new AudioClip("skill3");
            s.skill4 = new AudioClip("skill4");
            // One PlayerSound per index, ten in all, each with three clips named after its index
            // and field, such as listPlayerSound[0].die.
            s.listPlayerSound = Enumerable.Range(0, 10).Select(i => new PlayerSound
            {
                beginRound = new AudioClip("listPlayerSound[" + i + "].beginRound"),
                die = new AudioClip("listPlayerSound[" + i + "].die"),
                unlock = new AudioClip("listPlayerSound[" + i + "].unlock")
            }).ToList();
            s.listBossSound = Enumerable.Range(0, 3).Select(i => new BossSound
            {
                begin = new AudioClip("listBossSound[" + i + "].begin"),
                dead = new AudioClip("listBossSound[" + i + "].dead")
            }).ToList();
        });
    }

    static void Menu()
    {
        Managers();
        StageManager stages = Obj("StageManager").AddComponent<StageManager>();
        UIManager ui = Obj("UIManager").AddComponent<UIManager>();
        // The same object is both the UIManager's mainCanvas and the parent of every panel below.
        GameObject canvas = ui.mainCanvas = Obj("Canvas");

        GameObject start = ui.startUI = Obj("startUI", canvas);
        // Btn names each button after its method, so "click PlayBtnClicked" calls
        // ui.PlayBtnClicked.
        Btn(start, "PlayBtnClicked", ui.PlayBtnClicked);
        Btn(start, "LoadShopSceen", ui.LoadShopSceen);

        GameObject setting = ui.settingUI = Obj("settingUI", canvas);
        // Makes only an OpenSettingUI button on the start panel (field "settingUI" becomes title
        // "SettingUI"); no close button is made, and HideSettingUI below is the one way back.
        OpenClose(start, setting, "settingUI", true, false);
        ui.soundSld = Bar(setting, "soundSld");
        ui.musicSld = Bar(setting, "musicSld");
        Btn(setting, "HideSettingUI", ui.HideSettingUI);
        Btn(setting, "MuteMusic", ui.MuteMusic);
        Btn(setting, "UnMuteMusic", ui.UnMuteMusic);
        Btn(setting, "SaveMusicValue", ui.SaveMusicValue);
        Btn(setting, "ToggleSound", ui.ToggleSound);
        Btn(setting, "ToggleMusic", ui.ToggleMusic);
        Btn(setting, "ButtonClickSound", ui.ButtonClickSound);

        GameObject stage = ui.stageUI = Obj("stageUI", canvas);
        ui.numUniversalTxt = Label(stage, "numUniversalTxt");
        ui.spr = Obj("spr", stage).AddComponent<SpriteRenderer>();
        ui.percentComplete = Bar(stage, "percentComplete");
        ui.percentTxt = Label(stage, "percentTxt");
        // The object stored as btnLeft is named SlideRight and btnRight is named SlideLeft, so the
        // typed commands follow the method names, not the field names.
        ui.btnLeft = Btn(stage, "SlideRight", ui.SlideRight).gameObject;
        ui.btnRight = Btn(stage, "SlideLeft", ui.SlideLeft).gameObject;
        ui.selectBtn = Btn(stage, "SelectBtn", ui.SelectBtn).gameObject;
        Btn(stage, "BackBtnClicked", ui.BackBtnClicked);

        GameObject map = ui.mapUI = Obj("mapUI", canvas);
        ui.numPlanetTxt = Label(map, "numPlanetTxt");
        ui.backgroundMap = Img(map, "backgroundMap");
        stages.contentStage = Obj("contentStage", map).transform;
        Btn(map, "BackBtnMapClicked", ui.BackBtnMapClicked);

        // One object is both the UIManager's popupMapInfo and the StageManager's popupStage; as a
        // covering panel under the map, while it is active the map's own back button is out of
        // Host's reach.
        GameObject popup = ui.popupMapInfo = stages.popupStage = Cover(Obj("popupMapInfo", map));
        ui.numMapTxt = Label(popup, "numMapTxt");
        ui.bgMapInfoImg = Img(popup, "bgMapInfoImg");
        ui.bossMapInfoImg = Img(popup, "bossMapInfoImg");
        // Stars makes images starsListInfo[0] to starsListInfo[2] with the "star" sprite; only
        // their Image components are kept.
        ui.starsListInfo = Stars(popup, "starsListInfo", 3).Select(s => s.GetComponent<Image>()).ToArray();
        Btn(popup, "LoadPopUpChoose", ui.LoadPopUpChoose);
        // With the default flags only a ClosePopupMapInfo button is made, inside the popup; no
        // open button is added.
        OpenClose(map, popup, "popupMapInfo");

        // Covering and active when built; if it and the map popup are both active, Host reaches
        // only the one that comes last among the active objects.
        GameObject choose = ui.choosePlayerUI = Cover(Obj("choosePlayerUI", canvas));
        ui.underKi = Img(choose, "underKi");
        ui.playerAvatar = Img(choose, "playerAvatar");
        ui.frontKi = Img(choose, "frontKi");
        ui.namePlayerTxt = Label(choose, "namePlayerTxt");
        Btn(choose, "ChangePlayerLeft", ui.ChangePlayerLeft);
        Btn(choose, "ChangePlayerRight", ui.ChangePlayerRight);
        Btn(choose, "LoadSceenPlay", ui.LoadSceenPlay);
        OpenClose(canvas, choose, "choosePlayerUI");

        // One simpleBtn prefab and four stage-group prefabs, stageBtn[0] to stageBtn[3], each
        // built by StageGroup.
        stages.simpleBtn = new[] { Prefab("simpleBtn") };
        stages.content = new Transform[0];
        stages.stageBtn = Enumerable.Range(0, 4).Select(StageGroup).ToArray();
        stages.listPlanet = new List<Planet>();
        stages.listLoadStage = Data<ListLoadStage>("ListLoadStage.json");
        stages.listPlanetBtn = new List<GameObject>();
        stages.listStageBtn = new List<GameObject>();
        stages.listGroupStageBtn = new List<GameObject>();
        stages.starListPoup = new GameObject[0];
        stages.recPosX = 8f;

        Obj("UnityAdsExample").AddComponent<UnityAdsExample>();
    }

    /// <summary>A stage group prefab: its btn1 carries the button, its image and the StageButton parts.</summary>
    static GameObject StageGroup(int index)
    {
        // A template like Build.Prefab's, but with no tag or sprite set; the group object itself
        // carries only GroupButton.
        GameObject group = Engine.Prefab("stageBtn[" + index + "]");
        GameObject btn1 = Obj("btn1", group);
        // StageButton, the Image and the Button all sit on btn1, and the group's GroupButton holds
        // that same Button.
        StageButton parts = btn1.AddComponent<StageButton>();
        btn1.AddComponent<Image>();
        group.AddComponent<GroupButton>().btn1 = btn1.AddComponent<Button>();
        // The stage number label and the boss image start inactive, while the state label and lock
        // image start active.
        parts.numStageTxt = Label(btn1, "numStageTxt", false);
        parts.stateTxt = Label(btn1, "stateTxt");
        parts.lockImg = Img(btn1, "lockImg");
        parts.bossImg = Img(btn1, "bossImg", "bossImg", false);
        return group;
    }
}
