/*
 * Checks game rules by calling the managers' methods directly on the launched game. The UI is used
 * only where a rule lives in another scene or in a battle. Setup writes straight into the shared
 * singletons, such as the Fighters roster or StageController's planet data. Assertions read those
 * same objects back, or the PlayerPrefs JSON where saving is part of the rule. Battles start
 * through Battle and advance by Wait. Random drops depend on the seed of 1 set by the base class.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void CharacterDataSavesTheRosterAndStepsOverLockedFightersBothWays()
    {
        CharacterData data = CharacterData.Instance;
        Fighters[3].isLocked = false;
        // Saving, then reading into a nulled list, shows the roster comes back from PlayerPrefs
        // and not from memory.
        data.SaveDataBase();
        data.listChar = null;
        data.ReadDataBase();
        // Only fighters 0 and 3 are unlocked after the round trip, and the tenth fighter keeps its
        // three skills.
        Assert.Equal(new[] { "Fighter 1", "Fighter 4" }, Fighters.Where(c => !c.isLocked).Select(c => c.name));
        Assert.Equal(3, Fighters[9].listSkill.Count);
        // NextPlayer steps over locked fighters. From 0 it lands on 3, then wraps to 0. BackPlayer
        // from 0 wraps to 3 and sets currentChar.
        data.posChar = 0;
        data.NextPlayer();
        Assert.Equal(3, data.posChar);
        data.NextPlayer();
        Assert.Equal(0, data.posChar);
        data.BackPlayer();
        Assert.Same(Fighters[3], data.currentChar);
    }

    [Fact]
    public void SkillLevelsGradeTheEffectAndTheLevelGradesTheForm()
    {
        CharacterData data = CharacterData.Instance;
        Character fighter = data.currentChar = Fighters[0];
        // Sets the current fighter's first four skill levels and returns the grade from
        // CheckEffect.
        int Grade(params int[] levels)
        {
            for (int i = 0; i < 4; i++)
            {
                fighter.listSkill[i].level = levels[i];
            }
            return data.CheckEffect();
        }
        // The grades pinned here: all 9 gives 3; 9, 9, 8, 0 gives 2; 6, 6, 6, 5 gives 1; 3, 3, 3,
        // 2 gives 0.
        Assert.Equal(3, Grade(9, 9, 9, 9));
        Assert.Equal(2, Grade(9, 9, 8, 0));
        Assert.Equal(1, Grade(6, 6, 6, 5));
        Assert.Equal(0, Grade(3, 3, 3, 2));
        // A fighter with no skills at all grades 3.
        fighter.listSkill.Clear();
        Assert.Equal(3, data.CheckEffect());
        // CheckPlayer and UIManager.CheckEffect both grade the form from stateLevel: 1 for CHAMP
        // and 2 for SUPER.
        fighter.stateLevel = LEVEL.CHAMP;
        Assert.Equal(1, data.CheckPlayer());
        Assert.Equal(1, UIManager.Instance.CheckEffect(fighter));
        fighter.stateLevel = LEVEL.SUPER;
        Assert.Equal(2, data.CheckPlayer());
        Assert.Equal(2, UIManager.Instance.CheckEffect(fighter));
    }

    [Fact]
    public void FinishingAMapOpensTheNextByPositionAndTheLastOpensTheNextPlanet()
    {
        StageController stages = StageController.Instance;
        List<ListDataMap> planets = stages.listDataPlanet.listDataPlanet;
        // Finishing map 1 of planet 1 completes it and unlocks map 2, the next by position; planet
        // 0 stays unlocked.
        stages.UnlockNextStageOnList(1, 1);
        Assert.Equal(State.COMPLETED, planets[1].listMap[1].state);
        Assert.Equal(State.UNLOCKED, planets[1].listMap[2].state);
        Assert.Equal(State.UNLOCKED, planets[0].state);
        // Finishing planet 0's last map (index 3) completes the planet and unlocks planet 1 and
        // its first map.
        stages.UnlockNextStageOnList(0, 3);
        Assert.Equal(State.COMPLETED, planets[0].state);
        Assert.Equal(State.UNLOCKED, planets[1].state);
        Assert.Equal(State.UNLOCKED, planets[1].listMap[0].state);
        // On the last planet, the final map completes the planet without adding a new one.
        stages.UnlockNextStageOnList(2, 3);
        Assert.Equal(State.COMPLETED, planets[2].state);
        Assert.Equal(3, planets.Count);
        // Finishing maps again never moves a completed state back. Finishing map 0 would open map
        // 1, but map 1 stays COMPLETED, and the planets stay completed.
        stages.UnlockNextStageOnList(1, 0);
        stages.UnlockNextStageOnList(1, 3);
        stages.UnlockNextStageOnList(0, 3);
        Assert.Equal(State.COMPLETED, planets[1].listMap[1].state);
        Assert.Equal(State.COMPLETED, planets[1].listMap[0].state);
        Assert.Equal(State.COMPLETED, planets[1].state);
        Assert.Equal(State.COMPLETED, planets[2].state);
        // Each call saves the planet data, so the JSON under KEY_PLAYER matches what is in memory.
        ListDataPlanet saved = JsonUtility.FromJson<ListDataPlanet>(PlayerPrefs.GetString(KEY.KEY_PLAYER));
        Assert.Equal(JsonUtility.ToJson(stages.listDataPlanet), JsonUtility.ToJson(saved));
    }

    [Fact]
    public void GoingOnFromAPlanetsLastStageMovesToTheNextPlanet()
    {
        Battle();
        StageController stages = StageController.Instance;
        // From a stage that is not the planet's last, GoNextStage leaves currentStage and
        // isChoosePlanet unchanged.
        stages.currentStage = 1;
        stages.GoNextStage();
        Assert.Equal(1, stages.currentStage);
        Assert.False(stages.isChoosePlanet);
        // From stage 3 it moves to stage 0 of the next planet, points stageNow at that stage, sets
        // isChoosePlanet, and sets the play UI's callSpawn.
        stages.currentStage = 3;
        stages.GoNextStage();
        Assert.Equal(0, stages.currentStage);
        Assert.Equal(1, stages.currentPlanet);
        Assert.Same(stages.listStage.listPlanet[1].listStage[0], stages.stageNow);
        Assert.True(stages.isChoosePlanet);
        Assert.True(GamePlayUIMananger.Instance.callSpawn);
        // On the last planet's last stage there is no next stage, so planet, stage and stageNow
        // all stay.
        stages.currentPlanet = 2;
        stages.currentStage = 3;
        stages.stageNow = stages.listStage.listPlanet[2].listStage[3];
        stages.GoNextStage();
        Assert.Equal(2, stages.currentPlanet);
        Assert.Equal(3, stages.currentStage);
        Assert.Same(stages.listStage.listPlanet[2].listStage[3], stages.stageNow);
    }

    [Fact]
    public void StatsWithinOneHundredOfTheMaximumMakeAChampAndWithinFiftyASuper()
    {
        // CheckStat is reached through ShopManager, which exists only once the shop scene is
        // loaded.
        Click("LoadShopSceen");
        Character fighter = Fighters[0];
        // Resets the fighter to NORMAL, sets its health and mana, and returns the level that
        // CheckStat leaves.
        LEVEL Level(float health, float mana)
        {
            fighter.stateLevel = LEVEL.NORMAL;
            fighter.health = health;
            fighter.mana = mana;
            ShopManager.Instance.CheckStat(fighter);
            return fighter.stateLevel;
        }
        // The boundaries pinned here: health 199 stays NORMAL; health 200 makes CHAMP with mana
        // 100 or 149; mana 150 makes SUPER.
        Assert.Equal(LEVEL.NORMAL, Level(199, 100));
        Assert.Equal(LEVEL.CHAMP, Level(200, 100));
        Assert.Equal(LEVEL.CHAMP, Level(200, 149));
        Assert.Equal(LEVEL.SUPER, Level(200, 150));
    }

    [Fact]
    public void ThePlanetPercentCountsCompletedMapsAndStagePrefabsFollowTheirIds()
    {
        // Three of the four maps completed gives 75 percent.
        Complete(3);
        StageManager.Instance.GetCurrentPercent(StageController.Instance.listDataPlanet.listDataPlanet[0]);
        Assert.Equal(75f, StageManager.Instance.percentPlanet);
        // Stages and maps with ids 4 and 5 are added before the map screen is built.
        StageManager.Instance.listLoadStage.listPlanet[0].listStage.AddRange(new[] { new Stage { id = 4 }, new Stage { id = 5 } });
        StageController.Instance.listDataPlanet.listDataPlanet[0].listMap.AddRange(new[] { new Map { id = 4 }, new Map { id = 5 } });
        Click("PlayBtnClicked");
        Click("SelectBtn");
        // Takes the fourth path part, the cloned stageBtn name, from each stage button line.
        string[] groups = Screen.Split('\n').Where(l => l.EndsWith("/btn1/stateTxt") || l.Contains("(Clone)/btn1: "))
            .Select(l => l.Split('/')[3]).ToArray();
        // The added stages with ids 4 and 5 are built from stageBtn[2] and stageBtn[3].
        Assert.Equal(new[] { "stageBtn[0](Clone)", "stageBtn[1](Clone)", "stageBtn[2](Clone)", "stageBtn[3](Clone)", "stageBtn[2](Clone)", "stageBtn[3](Clone)" }, groups);
    }

    [Fact]
    public void DeathsCountAndLeaveTheRightEffectsAndSometimesACoin()
    {
        Fighters[0].health = 100000f;
        Battle();
        Wait(0.1f);
        // Enemy[0] of the stage's spawner is copied as a plain enemy.
        GameObject prefab = GameObject.Find("SpawmEnemy").GetComponent<SpawmEnemy>().Enemy[0];
        // Forty plain enemies are placed at y 3, and each takes 100 damage.
        for (int i = 0; i < 40; i++)
        {
            Spawn(prefab, new Vector3(0, 3, 0)).GetComponent<enemyControl>().hit(100f);
        }
        // The copy is renamed skilufo, the name the saucer's own shots are found by, since
        // Instantiate appends (Clone).
        GameObject shot = Spawn((GameObject)Resources.Load("skilufo"), new Vector3(0, 3, 0));
        shot.name = "skilufo";
        shot.GetComponent<enemyControl>().hit(100f);
        // A plain enemy tagged Boss, placed far up at y 30.
        GameObject guard = Spawn(prefab, new Vector3(0, 30, 0));
        guard.tag = "Boss";
        guard.GetComponent<enemyControl>().hit(100f);
        Wait(0.02f);
        // All 42 deaths count. The shot leaves one effskilufo and the Boss-tagged enemy one
        // effBossDied, but no big coins appear and countBossdie stays 0.
        Assert.Equal(42, PlayerControl.countEnemy);
        Assert.Single(Lines("effskilufo(Clone)"));
        Assert.Single(Lines("effBossDied(Clone)"));
        Assert.Empty(Lines("coinsbig(Clone)"));
        Assert.Equal(0, PlayerControl.countBossdie);
        // Coins drop by chance. With seed 1, between 6 and 18 appear, each with numAdd 2.
        List<daucontrol> coins = All<daucontrol>().Where(c => c.name == "coin(Clone)").ToList();
        Assert.InRange(coins.Count, 6, 18);
        Assert.All(coins, c => Assert.Equal(2, c.numAdd));
    }

    [Fact]
    public void SpawnersScaleEnemiesAndSaucersByPlanetAndStage()
    {
        Fighters[0].health = 100000f;
        // Unlocking map 2 of planet 1 lets the battle start on the second planet through the menu.
        StageController.Instance.listDataPlanet.listDataPlanet[1].listMap[2].state = State.UNLOCKED;
        Click("PlayBtnClicked");
        Click("SlideLeft");
        Click("SelectBtn");
        Click("btn1");
        Click("LoadPopUpChoose");
        Click("LoadSceenPlay");
        // After just over three seconds exactly one enemy is out, with 15.75 damage and 31.5
        // health on this planet and a speed from 2 to 4.
        Wait(3.05f);
        enemyControl enemy = All<enemyControl>().Single();
        Assert.Equal(15.75f, enemy.dame);
        Assert.Equal(31.5f, enemy.heart);
        Assert.InRange(enemy.Speed, 2f, 4f);
        // The saucer here has 350 health and 60 damage.
        enemyControl saucer = Saucer();
        Assert.Equal(350f, saucer.heart);
        Assert.Equal(60f, saucer.dame);
    }

    [Fact]
    public void OnACompletedMapSaucerShotsAndBossAttacksHitHarder()
    {
        // All four maps are completed before the boss stage (button 3) is replayed.
        Complete(4);
        Fighters[0].health = 100000f;
        Battle(3);
        Saucer();
        // Runs frames, up to ten seconds, until a saucer shot exists.
        for (int i = 0; i < 600 && GameObject.Find("skilufo") == null; i++)
        {
            Wait(1f / 60);
        }
        // On the completed map the saucer's shot carries 60 damage.
        Assert.Equal(60f, GameObject.Find("skilufo").GetComponent<enemyControl>().dame);
        // The saucer takes 300 damage, then half a minute of frames collects every BossSkill and
        // KameBoss object's name and damage.
        GameObject.Find("ufo1").GetComponent<enemyControl>().hit(300f);
        var seen = new HashSet<string>();
        for (int i = 0; i < 60 * 30; i++)
        {
            Wait(1f / 60);
            foreach (GameObject go in Engine.ActiveObjects().Where(o => o.tag == "BossSkill" || o.tag == "KameBoss"))
            {
                enemyControl hit = go.GetComponent<enemyControl>();
                // Kame attacks hold their damage in SkillBossKame; the others hold it in
                // enemyControl.
                seen.Add(go.name + "=" + (hit != null ? hit.dame : go.GetComponent<SkillBossKame>().dame));
            }
        }
        Assert.NotEmpty(seen);
        // Every attack seen must be one of these name and damage pairs.
        Assert.All(seen, s => Assert.Contains(s, new[] { "skilufo=5.5", "skilufo=4.4", "listSkillBoss[0][1](Clone)=27.5", "listSkillBoss[0][2](Clone)=36" }));
    }
}
