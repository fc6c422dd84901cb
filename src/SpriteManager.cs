/*
 * Holds sprite lists assigned in the Inspector for the stage map, shop, gameplay and energy
 * displays. Other code reads them through the singleton Instance, mostly by planet or list
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManager : ManualSingletonMonoDontDestroyOnLoad<SpriteManager>
{

    public List<Sprite> circleSprite;

    [Header("Stage Sprite")]
    public List<Sprite> earthSprite;

    public List<Sprite> planet;

    /// <summary>
    /// Indexed by planet number: StageManager uses listSprite[1] for a planet's last stage button
    /// and listSprite[0] for every other stage.
    /// </summary>
    public List<ArraySprite> stage;

    public List<Sprite> backGround;
    public List<Sprite> boss;
    public Sprite lockImg;

    [Header("Shop Sprite")]
    public List<ArraySprite> avatarPlayer;
    public List<ArraySprite> avatarFullPlayer;
    public List<ArraySprite> skillPlayer;
    public List<Sprite> inputBoard;
    public List<ArraySprite> avatarPlayerGame;

    [Header("GamePlay")]
    public List<Sprite> botBG;
    public List<Sprite> mountainBG;
    public List<ArraySprite> mainBG;
    public List<ArraySprite> objectList;
    public List<ArraySprite> avatarBoardPlayer;
    public List<Sprite> avatarBoardBoss;
    public List<Sprite> introBossImg;

    [Header("Ki")]
    public List<Sprite> kiPlayer;
}
