using System.Linq;
using SgLib;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    static SpawmEnemy Enemies => GameObject.Find("SpawmEnemy").GetComponent<SpawmEnemy>();

    /// <summary>A plain enemy placed at a point, with the health and damage given.</summary>
    static enemyControl Enemy(Vector3 at, float heart, float dame = 0f)
    {
        enemyControl enemy = Spawn(Enemies.Enemy[0], at).GetComponent<enemyControl>();
        enemy.heart = heart;
        enemy.dame = dame;
        return enemy;
    }

    [Fact]
    public void TheBattleIsSetUpForTheFighterAndItsStage()
    {
        Fighters[5].isLocked = false;
        Click("PlayBtnClicked");
        Click("SelectBtn");
        Click("btn1");
        Click("LoadPopUpChoose");
        Click("ChangePlayerRight");
        Click("LoadSceenPlay");
        Assert.Equal("Canvas/hud/playerAvatarImg: sprite=avatarBoardPlayer[5][0]", Line("Canvas/hud/playerAvatarImg"));
        Assert.Contains("sprite=avatarPlayerGame[5][0]", Line("Canvas/hud/playerImg"));
        Assert.Contains("sprite=mainBG[0][0]", Line("mainBG"));
        Assert.Equal("avatarBoardBoss[0]", GamePlayUIMananger.Instance.bossAvatarImg.sprite.name);
        Assert.Equal("Canvas/panelplay/Skill4: color=(0.5, 0.5, 0.5, 1) button disabled", Line("Canvas/panelplay/Skill4"));
        Assert.NotNull(Line("Player/effSaiyaList[1](Clone)"));
        Assert.Equal("Canvas/hud/healthPlayerSld: value=100/100", Line("Canvas/hud/healthPlayerSld"));
        Assert.Contains("text=\"2\"", Line("Canvas/panelplay/DauDoClicked/txtNumDo"));
        Assert.Contains("text=\"2\"", Line("Canvas/panelplay/DauXanhClicked/txtNumXanh"));
        Assert.Contains("audio SoundManager: clip=bgInGame", Screen);
        Assert.Contains("ad: banner shown", console.ToString());
        Click("Skill2");
        Wait(2.02f);
        Assert.Contains("text=\"2\"", Line("Canvas/hud/scoreTxt"));
        Assert.Equal("Canvas/hud/manaPlayerSld: value=90/100", Line("Canvas/hud/manaPlayerSld"));
        Wait(4f);
        Assert.Equal(100f, PlayerControl.Instance.mana);
    }

    [Fact]
    public void MovingStaysOnTheThreeByThreeGridWithTheTeleportEffect()
    {
        Battle();
        Click("Up");
        Assert.Equal(1.5f, PlayerAt.y);
        Assert.Contains("sprite=tele.spr[0]", Line("tele(Clone)/telecontrol"));
        Click("Up");
        Assert.Equal(1.5f, PlayerAt.y);
        Assert.Single(Lines("tele(Clone)/telecontrol"));
        Click("Down");
        Click("Down");
        Click("Down");
        Assert.Equal(-2.1f, PlayerAt.y);
        Click("Left");
        Click("Left");
        Assert.Equal(-5.74f, PlayerAt.x);
        Click("Right");
        Click("Right");
        Click("Right");
        Assert.Equal(-1.54f, PlayerAt.x);
        Wait(1.05f);
        Assert.Empty(Lines("tele(Clone)/telecontrol"));
    }

    [Fact]
    public void SkillsFireCostManaAndHitEnemies()
    {
        Battle();
        enemyControl target = Enemy(new Vector3(1, -0.3f, 0), 100f);
        Click("Skill1");
        Assert.Equal(30f, GameObject.Find("listSkillPlayer[0][0](Clone)").GetComponent<skill1Control>().dame);
        Wait(0.6f);
        Assert.Equal(70f, target.heart);
        Click("Skill2");
        Assert.Equal(80f, PlayerControl.Instance.mana);
        Wait(1f);
        Assert.Equal(10f, All<skill1Control>().Last().dame);
        PlayerControl.Instance.mana = 30f;
        Click("Skillkame");
        Assert.Equal(30f, PlayerControl.Instance.mana);
        PlayerControl.Instance.mana = 100f;
        Click("Skillkame");
        Assert.Equal(60f, PlayerControl.Instance.mana);
        Assert.NotNull(Line("Player/circleEffect"));
        Wait(1.02f);
        Assert.Equal(80f, GameObject.Find("listSkillPlayer[0][2](Clone)").GetComponent<Skill3Control>().dame);
        Wait(1.1f);
        float mana = PlayerControl.Instance.mana;
        Click("Skill4");
        Assert.Equal(mana - 60f, PlayerControl.Instance.mana);
        Assert.Equal(120f, GameObject.Find("listSkillPlayer[0][3](Clone)").GetComponent<Skill3Control>().dame);
    }

    [Fact]
    public void EnemiesComeScaledStopWhenHitHurtThePlayerAndLeaveTheView()
    {
        Battle();
        Wait(2.9f);
        Assert.Empty(All<enemyControl>());
        Wait(0.2f);
        enemyControl first = All<enemyControl>().Single();
        Assert.Equal(10.25f, first.dame);
        Assert.Equal(20.5f, first.heart);
        first.hit(1f);
        float x = first.transform.position.x;
        Wait(0.25f);
        Assert.Equal(x, first.transform.position.x);
        Wait(0.1f);
        Assert.True(first.transform.position.x < x);
        Enemy(PlayerAt, 50f, 30f);
        Wait(0.05f);
        Assert.Equal(70f, PlayerControl.Instance.heart);
        Assert.Contains("value=70/100", Line("Canvas/hud/healthPlayerSld"));
        enemyControl leaving = Enemy(new Vector3(-8.5f, 3f, 0), 50f);
        leaving.Speed = 3f;
        Wait(0.5f);
        Assert.True(leaving == null);
    }

    [Fact]
    public void KillingTheStagesSaucersCompletesItAndShowsTheWinPanel()
    {
        Fighters[0].health = 100000f;
        Battle();
        Wait(10f);
        Assert.Null(GameObject.Find("ufo1"));
        enemyControl saucer = Saucer();
        Assert.Equal(300f, saucer.heart);
        Assert.Equal(40f, saucer.dame);
        saucer.hit(300f);
        saucer.hit(300f);
        Wait(0.05f);
        Assert.Equal(1, PlayerControl.countUFO);
        Assert.True(GamePlayUIMananger.Instance.callSpawn);
        ListDataPlanet saved = JsonUtility.FromJson<ListDataPlanet>(PlayerPrefs.GetString(KEY.KEY_PLAYER));
        Assert.Equal(State.COMPLETED, saved.listDataPlanet[0].listMap[0].state);
        Assert.Equal(State.UNLOCKED, saved.listDataPlanet[0].listMap[1].state);
        Wait(2.8f);
        Assert.Null(Line("Canvas/winPanel/coinTxt"));
        Wait(0.2f);
        int earned = CoinManager.Instance.Coins - GamePlayUIMananger.Instance.coin;
        Assert.Equal("Canvas/winPanel/coinTxt: text=\"" + earned + "\"", Line("Canvas/winPanel/coinTxt"));
        Assert.Equal(Line("Canvas/hud/scoreTxt").Split(": ")[1], Line("Canvas/winPanel/scoreTxt").Split(": ")[1]);
    }

    [Fact]
    public void TheBossComesAfterTheLastStagesSaucersAndItsDeathCompletesThePlanet()
    {
        Complete(3);
        Fighters[0].health = 100000f;
        Battle(3);
        Saucer().hit(300f);
        Wait(2.05f);
        Assert.NotNull(Line("Canvas/PanelEff/intro"));
        Assert.Equal(0f, Time.timeScale);
        Wait(2f);
        Assert.Null(Line("Canvas/PanelEff/intro"));
        Assert.Equal(1f, Time.timeScale);
        Wait(4f);
        enemyControl boss = GameObject.Find("boss1").GetComponent<enemyControl>();
        Assert.Equal("Canvas/sprpar/hpBarBoss: value=300/300", Line("Canvas/sprpar/hpBarBoss"));
        Wait(3f);
        Assert.Contains(boss.transform.position.y, new[] { 1.5f, -0.3f, -2.1f });
        Assert.InRange(boss.transform.position.x, 3.9f, 6f);
        boss.hit(300f);
        Wait(0.05f);
        Assert.Equal(100, GameObject.Find("coinsbig(Clone)").GetComponent<daucontrol>().numAdd);
        Assert.Equal(1, PlayerControl.countBossdie);
        Assert.Contains("clip=listBossSound[0].dead", Screen);
        ListDataMap next = StageController.Instance.listDataPlanet.listDataPlanet[1];
        Assert.Equal(State.COMPLETED, StageController.Instance.listDataPlanet.listDataPlanet[0].state);
        Assert.Equal(State.UNLOCKED, next.state);
        Assert.Equal(State.UNLOCKED, next.listMap[0].state);
        Assert.Null(Line("Canvas/sprpar/hpBarBoss"));
        Wait(3f);
        Click("LoadMenuSceen");
        Assert.Contains("Universal 1", Line("Canvas/stageUI/numUniversalTxt"));
    }

    [Fact]
    public void CoinsAndBeansArePickedUp()
    {
        Battle();
        PlayerControl player = PlayerControl.Instance;
        player.mana = 10f;
        Spawn(GameObject.Find("SpawmDau").GetComponent<SpawmDau>().dau[0], PlayerAt);
        Wait(0.05f);
        Assert.Equal(60f, player.mana);
        player.heart = 10f;
        Spawn(GameObject.Find("SpawmDau").GetComponent<SpawmDau>().dau[1], PlayerAt);
        Wait(0.05f);
        Assert.Equal(60f, player.heart);
        Spawn(GameObject.Find("SpawmDau").GetComponent<SpawmDau>().dau[2], PlayerAt);
        Wait(0.05f);
        Assert.Equal(100f, player.heart);
        Assert.Equal(100f, player.mana);
        Spawn(GameObject.Find("SpawmDau").GetComponent<SpawmDau>().dau[1], PlayerAt);
        Wait(0.05f);
        Assert.Equal(100f, player.heart);
        Spawn(GameObject.Find("spawmgold").GetComponent<spawmgold>().dau, PlayerAt);
        Spawn((GameObject)Resources.Load("coinsbig"), PlayerAt).GetComponent<daucontrol>().numAdd = 100;
        Wait(0.05f);
        Assert.Equal(101, CoinManager.Instance.Coins);
        Assert.Equal(2, Lines("coinEff(Clone)").Count);
    }

    [Fact]
    public void PotionsRefillAndTheirButtonsComeBackAfterThirtySeconds()
    {
        Fighters[0].health = 1000f;
        Battle();
        PlayerControl.Instance.heart = 10f;
        PlayerControl.Instance.mana = 10f;
        Click("DauDoClicked");
        Click("DauXanhClicked");
        Assert.Equal(1000f, PlayerControl.Instance.heart);
        Assert.Equal(100f, PlayerControl.Instance.mana);
        Assert.Equal("Canvas/panelplay/DauDoClicked: button disabled", Line("Canvas/panelplay/DauDoClicked"));
        Assert.Equal("Canvas/panelplay/DauXanhClicked/imgDauxanh: sprite=imgDauxanh", Line("Canvas/panelplay/DauXanhClicked/imgDauxanh"));
        Wait(15f);
        Assert.Contains("fill=0.5", Line("Canvas/panelplay/DauDoClicked/imgDaudo"));
        Wait(15.1f);
        Assert.Equal("Canvas/panelplay/DauDoClicked: button", Line("Canvas/panelplay/DauDoClicked"));
        Assert.Equal("Canvas/panelplay/DauXanhClicked: button", Line("Canvas/panelplay/DauXanhClicked"));
        Assert.Contains("fill=0", Line("Canvas/panelplay/DauDoClicked/imgDaudo"));
        StageController.Instance.numDauDo = 0;
        StageController.Instance.numDauXanh = 0;
        GamePlayUIMananger.Instance.LoadDauText();
        Assert.Equal("Canvas/panelplay/DauXanhClicked: button disabled", Line("Canvas/panelplay/DauXanhClicked"));
    }

    [Fact]
    public void AtZeroHealthTheGameIsOverAndSpawningStops()
    {
        Battle();
        Wait(4f);
        Enemy(PlayerAt, 50f, 1000f);
        Wait(0.05f);
        Assert.True(PlayerControl.die);
        Assert.True(GamePlayUIMananger.Instance.callSpawn);
        Assert.Contains("clip=listPlayerSound[0].die", Screen);
        Assert.Null(Line("Canvas/gameOverPanel/ReloadSceen"));
        int spawned = StageController.Instance.numEnemy;
        Wait(1f);
        Assert.NotNull(Line("Canvas/gameOverPanel/ReloadSceen"));
        Assert.Null(GameObject.Find("Player"));
        Assert.Contains("ad: interstitial shown", console.ToString());
        Wait(5f);
        Assert.InRange(StageController.Instance.numEnemy, spawned, spawned + 1);
        Assert.DoesNotContain(All<enemyControl>(), e => e.transform.position.x > 8f);
    }

    static void Lose()
    {
        Enemy(PlayerAt, 50f, 1000f);
        Wait(1.1f);
    }

    [Fact]
    public void AfterTheBattleThePanelButtonsLeadBackIn()
    {
        Battle();
        Lose();
        Click("ReloadSceen");
        Assert.Contains("value=100/100", Line("Canvas/hud/healthPlayerSld"));
        Lose();
        Click("CharShow");
        Assert.Contains("Fighter 1", Line("Canvas/choosePlayerUI/namePlayerTxt"));
        Click("LoadSceenPlay");
        Lose();
        Click("LoadStageChoose");
        Assert.Equal(4, Screen.Split("/btn1: ").Length - 1);
        Click("btn1");
        Click("LoadPopUpChoose");
        Click("LoadSceenPlay");
        Lose();
        Click("LoadMenuSceen");
        Assert.NotNull(Line("Canvas/startUI/PlayBtnClicked"));
        Assert.Contains("ad: banner hidden", console.ToString());
    }

    [Fact]
    public void TheTutorialPopsInOverTheControlsAndClosesIntoRunningTime()
    {
        Battle();
        Time.timeScale = 0f;
        Click("OpenTutorial");
        Assert.Null(Line("Canvas/panelplay/Up"));
        Wait(0.35f);
        Assert.Equal(1f, GameObject.Find("tutorial").transform.localScale.x, 2);
        Click("tab1");
        Assert.Null(Line("Canvas/tutorial/tab1"));
        Assert.NotNull(Line("Canvas/panelplay/Up"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EffectsFollowTheFormGrowScrollFitAndExpire()
    {
        Battle();
        Click("Skillkame");
        Assert.Contains("color=(0.76, 0.89, 1, 1)", Line("Player/circleEffect"));
        PlayerControl.Instance._sai = PlayerControl.saiyan.saiyan;
        Click("Up");
        Assert.Contains("sprite=tele.spr[1]", Line("tele(Clone)/telecontrol"));
        Wait(2.1f);
        Click("Skill1");
        Assert.Equal(new Color(1f, 0.75f, 0.3f, 1), PlayerControl.Instance.skill1.GetComponent<ParticleSystem>().startColor);
        Assert.Equal(17.78f, GameObject.Find("mainBG").transform.localScale.x, 2);
        Wait(10f);
        Assert.All(All<bgMove>(), b => Assert.InRange(b.transform.position.x, -18f, 18f));
        enemyControl near = Enemy(new Vector3(0, 2, 0), 500f);
        GameObject blast = Spawn(SkillManager.Instance.effBossDied, Vector3.zero);
        Wait(0.25f);
        Assert.Equal(400f, near.heart);
        Assert.InRange(blast.transform.localScale.x, 2f, 5f);
        Spawn(SkillManager.Instance.effSkill1, Vector3.zero);
        Wait(0.3f);
        Assert.True(blast == null);
        Wait(1f);
        Assert.Empty(Lines("effSkill1(Clone)"));
    }
}
