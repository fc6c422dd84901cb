/*
 * Builds the PlayTest battle scene: a camera with a trigger box over its view, paired scrolling
 * backgrounds, the player with its effects and skill timings, and a canvas holding the HUD,
 * control buttons, tutorial, boss bar, intro and after-battle panels. The second half makes the
 * prefabs the SkillManager and spawners hold, through small builders that stack components on
 * Build.Prefab templates: Enemy, Coin and Effect for single prefabs, and Skills for tables that
 * call a per-cell maker with the row and column. The tutorial and both after-battle panels are
 * covering, so while one is active Host reaches only its buttons. AddResources, called from
 * Register, adds the prefabs kept under Resources names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Lane y values, top to bottom; the enemy spawn points are placed at these heights.
    /// </summary>
    static readonly float[] Lanes = { 1.5f, -0.3f, -2.1f };

    /// <summary>The battle. Spawners wait to the right of the camera's view; lanes are at y 1.5, -0.3, -2.1.</summary>
    static void PlayTest()
    {
        GameObject view = Obj("Main Camera");
        view.tag = "MainCamera";
        // An orthographic size of 5 means a view 10 units high; at a 16:9 shape that is about 17.8
        // wide, the size of the box below.
        view.AddComponent<Camera>().orthographicSize = 5f;
        // Box always makes a trigger, so the camera's box only reports overlaps and pushes
        // nothing.
        Box(view, 17.8f, 10f);

        GamePlayUIMananger ui = Obj("GamePlayUIMananger").AddComponent<GamePlayUIMananger>();
        GameObject main = Obj("mainBG");
        ui.mainBG = Add<SpriteRenderer>(main, r => r.sprite = Spr("mainBG"));
        main.AddComponent<BackGroundController>();
        // Each call makes two pieces of one layer, with speeds 2, 1 and 3 for the bottom, mountain
        // and object layers.
        ui.botBG = Scrolling("botBG", 2f);
        ui.mountainBG = Scrolling("mountainBG", 1f);
        ui.objectBG = Scrolling("objectBG", 3f);
        // The cast picks the Transform overload, since a bare null would fit both Obj overloads.
        ui.effectSaiyan = Obj("effectSaiyan", (Transform)null, false);

        GameObject player = Obj("Player");
        player.tag = "Player";
        PlayerControl control = player.AddComponent<PlayerControl>();
        // A 1 by 1 trigger box, the same size as the enemies' boxes.
        Box(player);
        control.audiS = Add<AudioSource>(player, a => a.clip = new AudioClip("tele"));
        control.circleEffect = Obj("circleEffect", player, false);
        // The circle effect and the EffSkillKame object sit 0.8 units ahead of the player on x.
        control.circleEffect.transform.localPosition = new Vector3(0.8f, 0, 0);
        control.circleEffect.AddComponent<SpriteRenderer>();
        control.circleEffect.AddComponent<effKamecontrol>();
        control.skill1 = Obj("skill1", player, false);
        control.skill1.AddComponent<ParticleSystem>();
        control.skill1.AddComponent<effskill1Control>();
        control.EffSaiyan = Obj("EffSaiyan", player, false);
        control.EffNor = Obj("EffNor", player);
        control.EffSkillKame = Obj("EffSkillKame", player);
        control.EffSkillKame.transform.localPosition = new Vector3(0.8f, 0, 0);
        // The skill object counts and the four skill delays are set here as the inspector would
        // hold them.
        control.minObjectSkill = 3;
        control.maxObjectSkill = 6;
        control.timeDelaySkill1 = 0.3f;
        control.timeDelaySkill2 = 0.5f;
        control.timeDelaySkill3 = 1f;
        control.timeDelaySkill4 = 1f;

        GameObject canvas = Obj("Canvas");
        GameObject hud = Obj("hud", canvas);
        ui.playerImg = Obj("playerImg", hud).AddComponent<SpriteRenderer>();
        ui.playerAvatarImg = Img(hud, "playerAvatarImg");
        ui.healthPlayerSld = Bar(hud, "healthPlayerSld");
        ui.manaPlayerSld = Bar(hud, "manaPlayerSld");
        ui.coinTxt = Label(hud, "coinTxt");
        // The HUD and the PlayerControl share this one score label.
        ui.scoreTxt = control.scoreTxt = Label(hud, "scoreTxt");

        GameObject controls = Obj("panelplay", canvas);
        // The buttons keep PlayerControl's method names, so "click Up" calls control.Up.
        Btn(controls, "Up", control.Up);
        Btn(controls, "Down", control.Down);
        Btn(controls, "Left", control.Left);
        Btn(controls, "Right", control.Right);
        ui.skill1Img = Btn(controls, "Skill1", control.Skill1).GetComponent<Image>();
        ui.skill2Img = Btn(controls, "Skill2", control.Skill2).GetComponent<Image>();
        // The third skill button is named Skillkame, after its method, though its image goes into
        // skill3Img.
        ui.skill3Img = Btn(controls, "Skillkame", control.Skillkame).GetComponent<Image>();
        ui.skill4Img = Btn(controls, "Skill4", control.Skill4).GetComponent<Image>();
        ui.daudoBtn = Btn(controls, "DauDoClicked", ui.DauDoClicked);
        // The bean image and count label are children of their button, so they show and hide with
        // it.
        ui.imgDaudo = Img(ui.daudoBtn.gameObject, "imgDaudo", "imgDaudo");
        ui.txtNumDo = Label(ui.daudoBtn.gameObject, "txtNumDo");
        ui.dauxanhBtn = Btn(controls, "DauXanhClicked", ui.DauXanhClicked);
        ui.imgDauxanh = Img(ui.dauxanhBtn.gameObject, "imgDauxanh", "imgDauxanh");
        ui.txtNumXanh = Label(ui.dauxanhBtn.gameObject, "txtNumXanh");

        // Inactive at first; when opened it covers the screen, so only its tab1 button is
        // reachable until it is hidden again.
        GameObject help = Cover(Obj("tutorial", canvas, false));
        help.AddComponent<tutorial>().panelplay = controls;
        // GetComponent returns the tutorial added on the line above, whose tab1 the button calls.
        Btn(help, "tab1", help.GetComponent<tutorial>().tab1);
        // Makes only an OpenTutorial button on the canvas; no close button is made.
        OpenClose(canvas, help, "tutorial", true, false);

        // The boss bar starts inactive and is handed to SpawmBoss as sprpar below.
        GameObject bossBar = Obj("sprpar", canvas, false);
        ui.bossAvatarImg = Img(bossBar, "bossAvatarImg");
        ui.hpBarBoss = Bar(bossBar, "hpBarBoss");
        ui.hpBarBoss.gameObject.AddComponent<bossbarcontrol>();

        // The intro panel starts inactive and is handed to SpawmBoss as PanelEff.
        GameObject intro = Obj("PanelEff", canvas, false);
        PanelEffControl slide = Obj("intro", intro).AddComponent<PanelEffControl>();
        slide.gameObject.AddComponent<Image>().sprite = Spr("intro");
        slide._startPoint = new Vector2(0, 10);
        slide._endPoint = new Vector2(0, 10);
        slide.efff = Img(slide.gameObject, "efff", "efff", false).gameObject;

        // Both panels carry buttons with the same four names; as both are covering, Host reaches
        // only the buttons on the front one that is active.
        ui.winPanel = AfterBattle(canvas, ui, "winPanel");
        WinningPnl win = ui.winPanel.AddComponent<WinningPnl>();
        win.scoreTxt = Label(ui.winPanel, "scoreTxt");
        win.bestTxt = Label(ui.winPanel, "bestTxt");
        win.coinTxt = Label(ui.winPanel, "coinTxt");
        // One object serves as the UI's gameOverPanel and the player's PanelOver.
        ui.gameOverPanel = control.PanelOver = AfterBattle(canvas, ui, "gameOverPanel");
        // Unlike the other end panels, this one is active and not covering.
        control.panelCompleted = Obj("panelCompleted", canvas);

        Add<SkillManager>(Obj("SkillManager"), s =>
        {
            // Skills builds rows of prefab lists: ten rows of three Animator-only prefabs,
            // playerList[0][0] to playerList[9][2].
            s.playerList = Skills("playerList", 10, 3, (go, i, j) => go.AddComponent<Animator>());
            s.listSkillBoss = Skills("listSkillBoss", 3, 3, BossSkill);
            // Ten fighters by four skills; PlayerSkill gets the column as its skill index.
            s.listSkillPlayer = Skills("listSkillPlayer", 10, 4, PlayerSkill);
            s.effSaiyaList = Enumerable.Range(0, 6).Select(i => Prefab("effSaiyaList[" + i + "]")).ToList();
            s.effSkill1 = Effect("effSkill1");
            s.effUfo = Effect("effUfo");
            s.effShitBay = Effect("effShitBay");
            s.effBossDied = Prefab("effBossDied");
            // The boss death effect gets a 6 by 6 trigger box, larger than any other box here.
            Box(s.effBossDied, 6f, 6f);
            s.effBossDied.AddComponent<controlEffStart>();
            s.effBossDied.AddComponent<particleRenderControl>();
            s.effBossDied.AddComponent<effSControl>();
            Obj("particles", s.effBossDied).AddComponent<ParticleRenderer>();
            // This coin is tagged "gold" with value 2, separate from the value-1 gold that
            // spawmgold holds.
            s.coin = Coin("coin", "gold", 2);
        });

        // The spawner stands at x 10, so the spawn points below are at world (10, 1.5), (10, -0.3)
        // and (10, -2.1), just past the view's half width of about 8.9.
        GameObject enemies = Spawner("SpawmEnemy");
        for (int i = 0; i < 3; i++)
        {
            Obj("spawnPoint[" + i + "]", enemies).transform.localPosition = new Vector3(0, Lanes[i], 0);
        }
        Add<SpawmEnemy>(enemies, s =>
        {
            // Three Enemy and three Enemy2 prefabs, each with speed 3, damage 5 and health 10.
            s.Enemy = Enumerable.Range(0, 3).Select(i => Enemy("Enemy[" + i + "]", "enemy", 3f, 5f, 10f)).ToArray();
            s.Enemy2 = Enumerable.Range(0, 3).Select(i => Enemy("Enemy2[" + i + "]", "enemy", 3f, 5f, 10f)).ToArray();
        });
        // The saucer and the boss take zero speed, damage and health in their enemyControl; their
        // own controllers are added next.
        GameObject saucer = Enemy("ufo1", "enemy", 0f, 0f, 0f);
        saucer.AddComponent<ufoControl>();
        Add<UFOSpawm>(Spawner("UFOSpawm"), s => s.ufo = new[] { saucer });
        GameObject boss = Enemy("boss1", "Boss", 0f, 0f, 0f);
        // The boss is aimed at this scene's player object.
        boss.AddComponent<BossControl>().target = player;
        Add<SpawmBoss>(Spawner("SpawmBoss"), s =>
        {
            s.Boss = new[] { boss };
            s.PanelEff = intro;
            s.sprpar = bossBar;
            s.spr = new Sprite[0];
        });
        // Three bean prefabs whose tag equals their name and whose value is 0.
        Add<SpawmDau>(Spawner("SpawmDau"), s => s.dau = new[] { "daumana", "daumau", "dau" }.Select(tag => Coin(tag, tag, 0)).ToArray());
        Add<spawmgold>(Spawner("spawmgold"), s => s.dau = Coin("gold", "gold", 1));
    }

    /// <summary>Two pieces of a scrolling background, one view's width apart.</summary>
    static SpriteRenderer[] Scrolling(string list, float speed) => Enumerable.Range(0, 2).Select(i =>
    {
        GameObject piece = Obj(list + "[" + i + "]");
        // Piece 0 is at x 0 and piece 1 at x 18; size matches that spacing, slightly wider than
        // the 17.8-unit view.
        piece.transform.position = new Vector3(18f * i, 0, 0);
        Add<bgMove>(piece, m =>
        {
            m.speed = speed;
            m.size = 18f;
        });
        // The array holds the two pieces' renderers, in x order.
        return piece.AddComponent<SpriteRenderer>();
    }).ToArray();

    /// <summary>The win and game-over panels share the after-battle buttons.</summary>
    static GameObject AfterBattle(GameObject canvas, GamePlayUIMananger ui, string name)
    {
        // Inactive when built; shown as a covering panel, it hides every other button from Host.
        GameObject panel = Cover(Obj(name, canvas, false));
        Btn(panel, "LoadMenuSceen", ui.LoadMenuSceen);
        Btn(panel, "ReloadSceen", ui.ReloadSceen);
        Btn(panel, "CharShow", ui.CharShow);
        Btn(panel, "LoadStageChoose", ui.LoadStageChoose);
        return panel;
    }

    static GameObject Spawner(string name)
    {
        GameObject spawner = Obj(name);
        // Every spawner starts at x 10, just right of the view.
        spawner.transform.position = new Vector3(10f, 0, 0);
        return spawner;
    }

    /// <summary>
    /// Each cell is named list[i][j] and made with make(go, i, j); Skills("listSkillPlayer", 10, 4,
    /// PlayerSkill) makes 40 prefabs.
    /// </summary>
    static List<SkillPrefab> Skills(string list, int rows, int columns, System.Action<GameObject, int, int> make) => Enumerable.Range(0, rows)
        .Select(i => new SkillPrefab
        {
            skill = Enumerable.Range(0, columns).Select(j =>
            {
                GameObject go = Prefab(list + "[" + i + "][" + j + "]");
                make(go, i, j);
                return go;
            }).ToList()
        }).ToList();

    /// <summary>Bullets (skills 1 and 2) fly on a Rigidbody2D; beams (skills 3 and 4) hold a long box over their lane.</summary>
    static void PlayerSkill(GameObject go, int fighter, int skill)
    {
        // The skill index is zero-based: listSkillPlayer[4][1] is a bullet, while
        // listSkillPlayer[4][3] is a beam.
        if (skill < 2)
        {
            go.tag = "bulletskill";
            go.AddComponent<Rigidbody2D>();
            Box(go, 0.5f, 0.5f);
            go.AddComponent<skill1Control>();
        }
        else
        {
            // The beam's box is 24 wide, more than the 17.8-unit view.
            Box(go, 24f, 1f);
            go.AddComponent<Skill3Control>();
        }
    }

    /// <summary>The boss's spread bullet, its beam, and the strike on the target.</summary>
    static void BossSkill(GameObject go, int planet, int skill)
    {
        // Every boss skill gets a 1 by 1 trigger box first, whatever its kind.
        Box(go);
        // Column 1 is the beam; columns 0 and 2 are moving shots.
        if (skill == 1)
        {
            go.tag = "KameBoss";
            go.AddComponent<SkillBossKame>();
        }
        else
        {
            go.tag = "BossSkill";
            Add<enemyControl>(go, e =>
            {
                // Column 0 moves at 6 and column 2 at 3; both take 1 health.
                e.Speed = skill == 0 ? 6f : 3f;
                e.heart = 1f;
            });
        }
    }

    static GameObject Enemy(string name, string tag, float speed, float damage, float health)
    {
        // Build.Prefab also gives a sprite named after the enemy.
        GameObject enemy = Prefab(name, tag);
        enemy.AddComponent<Animator>();
        Box(enemy);
        Add<enemyControl>(enemy, e =>
        {
            e.Speed = speed;
            e.dame = damage;
            e.heart = health;
        });
        return enemy;
    }

    /// <summary>Coins and beans: they drift left and the player picks them up by tag.</summary>
    static GameObject Coin(string name, string tag, int value)
    {
        GameObject coin = Prefab(name, tag);
        // A 0.6 by 0.6 trigger box, smaller than the player's 1 by 1.
        Box(coin, 0.6f, 0.6f);
        coin.AddComponent<daucontrol>().numAdd = value;
        return coin;
    }

    /// <summary>A short-lived effect.</summary>
    static GameObject Effect(string name)
    {
        GameObject effect = Prefab(name);
        // destroyGOBS goes on every effect made here, including those in Resources.
        effect.AddComponent<destroyGOBS>();
        return effect;
    }

    static void AddResources()
    {
        // The tele prefab keeps its sprite on a telecontrol child, with two frames tele.spr[0] and
        // tele.spr[1].
        GameObject tele = Engine.Prefab("tele");
        GameObject teleSprite = Obj("telecontrol", tele);
        teleSprite.AddComponent<SpriteRenderer>();
        teleSprite.AddComponent<telecontrol>().spr = Sprites("tele.spr", 2).ToArray();
        Engine.AddResource("tele", tele);
        foreach (string name in new[] { "effDau", "coinEff", "effng", "effskilufo" })
        {
            // Each effect is registered under the same name as its prefab.
            Engine.AddResource(name, Effect(name));
        }
        // The big coin is tagged "bigcoin", unlike the gold coins, and adds 0.
        Engine.AddResource("coinsbig", Coin("coinsbig", "bigcoin", 0));
        // The saucer's shot is an untagged Enemy with speed 5, no damage and 1 health, plus
        // skillufoControl.
        GameObject shot = Enemy("skilufo", "Untagged", 5f, 0f, 1f);
        shot.AddComponent<skillufoControl>();
        Engine.AddResource("skilufo", shot);
    }
}
