/*
 * Holds the shared data shapes and the PlayerPrefs key names. The classes marked Serializable are
 * the forms JsonUtility writes and reads: the fighter roster with its skills, the boss list,
 * planet and stage layouts, and map progress. SkillObject, SkillPrefab and ArraySprite group Unity
 * object references. ArraySprite is the sprite set that SpriteManager's lists hold per fighter or
 * planet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
///<para>Une all class key define here</para>
///</summary>
public class GlobalDefine
{

}

/// <summary>
/// Progress of a planet or map. Saved as a number, so the order must not change.
/// </summary>
public enum State
{
    NONE,
    LOCKED,
    UNLOCKED,
    COMPLETED
}

/// <summary>
/// A fighter's level, raised by ShopManager.CheckStat. Saved as a number.
/// </summary>
public enum LEVEL
{
    NORMAL,
    CHAMP,
    SUPER
}

[Serializable]
public class Map
{
    public int id;
    public State state;
}
[Serializable]
///<summary>
///<para>Class save each map add stage on planet </para>
///</summary>
public class ListDataPlanet
{
    public List<ListDataMap> listDataPlanet;
}
[Serializable]
///<summary>
///<para>Class save each map add stage on planet </para>
///</summary>
public class ListDataMap
{
    public int id;
    public State state;
    public List<Map> listMap;
}
[Serializable]
public class ListChar
{
    /// <summary>
    /// Compared with the saved copy's version in CharacterData.UpdateDataPlayerFrom; a mismatch
    /// refreshes the saved prices and stats.
    /// </summary>
    public float version;
    public List<Character> charList;
}
[Serializable]
public class Character
{
    /// <summary>
    /// Used as an index into the roster list when saved data is refreshed, so it should match the
    /// fighter's position.
    /// </summary>
    public int id;
    public string name;
    public string info;
    public int currentStar;
    public int maxStar;
    /// <summary>
    /// Locked fighters are skipped when the selection steps forward or back.
    /// </summary>
    public bool isLocked;
    public float price;
    public float health;
    public float addHealth;
    public float maxHealth;
    public float coinHealUp;
    public float mana;
    public float addMana;
    public float maxMana;
    public float coinManaUp;
    public float damage;
    public float timeMove;
    public int maxUpgrade;

    public int level;
    /// <summary>
    /// Picks the avatar variant and the CheckPlayer tier.
    /// </summary>
    public LEVEL stateLevel;

    /// <summary>
    /// The sum of these skills' levels sets the CheckEffect tier.
    /// </summary>
    public List<Skill> listSkill;

    /// <summary>
    /// Needed because declaring the full constructor removes the implicit parameterless one in C#.
    /// </summary>
    public Character()
    {

    }

    /// <summary>
    /// Parameters map to fields by meaning: heal, addHeal and maxHeal fill health, addHealth and
    /// maxHealth; coinUpH and coinUpM fill the upgrade costs; maxUp fills maxUpgrade.
    /// </summary>
    public Character(int id, string name, string info, int currentStar, int maxStar, bool isLock, float price, float heal, float addHeal, float maxHeal, float coinUpH, float mana, float addMana, float maxMana, float coinUpM, float damage, float timeMove, int maxUp, int level, LEVEL state, List<Skill> list)
    {
        this.id = id;
        this.name = name;
        this.info = info;
        this.currentStar = currentStar;
        this.maxStar = maxStar;
        this.isLocked = isLock;
        this.price = price;
        this.health = heal;
        this.addHealth = addHeal;
        this.maxHealth = maxHeal;
        this.mana = mana;
        this.addMana = addMana;
        this.maxMana = maxMana;
        this.coinHealUp = coinUpH;
        this.coinManaUp = coinUpM;
        this.damage = damage;
        this.timeMove = timeMove;
        this.maxUpgrade = maxUp;
        this.level = level;
        this.stateLevel = state;
        this.listSkill = list;
    }
}

public class ListSkill
{
    public List<Skill> listSkill;
}

[Serializable]
public class Skill
{
    public int id;
    public string name;
    public float coinUpgrade;
    public int mana;
    public int maxLevel;
    public int level;
    public int damage;
    public int addDamage;
}

[Serializable]
public class ListLoadStage
{
    public List<Planet> listPlanet;
}

[Serializable]
public class Planet
{
    public int id;
    public List<Stage> listStage;
}

[Serializable]
public class Stage
{
    public int id;
    /// <summary>
    /// The cap that both spawners compare against PlayerControl.countUFO before spawning.
    /// </summary>
    public int maxUfo;
}

[Serializable]
public class ListBoss
{
    public List<Boss> listBoss;
}

[Serializable]
public class Boss
{
    public int id;
    public string name;
    public float coin;
    public float health;
    public List<SkillBoss> listSkill;
}

[Serializable]
public class SkillBoss
{
    public int id;
    public int damage;
    public int countBullet;
}

[Serializable]
public class SkillPrefab
{
    public List<GameObject> skill;
}

[Serializable]
public class SkillObject
{
    public Image skilImg;
    public Text nameTxt;
    public Text coinUpgrade;
    public Text percentLevel;
    public Text damageTxt;
}

[Serializable]
public class ArraySprite
{
    public Sprite[] listSprite;
}

public static class KEY
{
    /// <summary>
    /// PlayerPrefs key strings; renaming one leaves data saved under the old name unread.
    /// </summary>
    public static readonly string KEY_PLANET = "Planet";
    public static readonly string KEY_ISFIRST = "IsFirt";
    public static readonly string KEY_CHAR = "Key_Char";
    public static readonly string KEY_BOSS = "Key_Boss";
    public static readonly string KEY_PLAYER = "Key_Player";
    public static readonly string KEY_MANA = "Key_Mana";
    public static readonly string KEY_HEAL = "Key_Health";
    public static readonly string KEY_SOUND = "Key_Sound";
}
