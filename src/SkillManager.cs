/*
 * Holds inspector-assigned prefabs: skill prefabs for the player and bosses, effect objects for
 * the player, bosses and creeps, and a coin object. It has no logic of its own, and other scripts
 * reach these references through the Instance exposed by its ManualSingletonMono base, as
 * ShopManager does.
 */
using SgLib;
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : ManualSingletonMono<SkillManager>
{
    public List<SkillPrefab> playerList;

    [Header("SkillBossPrefab")]
    public List<SkillPrefab> listSkillBoss;

    [Header("SkillPlayerPrefab")]
    public List<SkillPrefab> listSkillPlayer;

    [Header("EffectSaiya")]
    public List<GameObject> effSaiyaList;

    [Header("BossEffect")]
    public GameObject effectGotHit;
    public GameObject effectHit;

    [Header("PlayerEffect")]
    public GameObject effSkill1;
    public GameObject effSkill2;
    public GameObject effSkill3;
    public GameObject effSkill4;

    [Header("CreepEffect")]
    public GameObject effBeAttack;
    public GameObject effBossDied;
    public GameObject effSmallBoss;
    public GameObject effShitBay;
    public GameObject effUfo;
    public GameObject effSkillUfo;
    public GameObject coin;
}
