/*
 * Sets up and runs the battle screen's HUD. On Start it plays music, hides the result panels,
 * picks the fighter and boss sprites and a random background for the current planet and stage,
 * records the coin count and shows a banner. The two potion buttons refill the player's health or
 * mana to the slider maximum, then run a shared 30-second cooldown coroutine. Other buttons go
 * back to the menu or reload the battle scene, and some also set a StageController flag before the
 * menu loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SgLib;


public class GamePlayUIMananger : ManualSingletonMono<GamePlayUIMananger>
{
    public SpriteRenderer playerImg;
    public Animator anim;
    public GameObject effectSaiyan;
    public GameObject winPanel;
    public GameObject gameOverPanel;


    [Header("Player Control")]
    public Image playerAvatarImg;
    public Image bossAvatarImg;
    public Slider healthPlayerSld;
    public Slider manaPlayerSld;
    public Slider healthBossSld;

    [Header("BackgroundControl")]
    public SpriteRenderer[] botBG;
    public SpriteRenderer[] mountainBG;
    public SpriteRenderer[] objectBG;
    public SpriteRenderer mainBG;
    [Header("Input Control")]
    public Image skill1Img;
    public Image skill2Img;
    public Image skill3Img;
    public Image skill4Img;
    public Button daudoBtn;
    public Button dauxanhBtn;
    public Image imgDaudo;
    public Image imgDauxanh;
    [Header("UIControl")]
    public Text coinTxt;
    public Text scoreTxt;
    public Text txtNumDo;
    public Text txtNumXanh;

    [Header("BossControl")]
    public Slider hpBarBoss;

    /// <summary>
    /// Coin total at scene start; the win panel subtracts it from the current total to show the
    /// coins earned in this battle.
    /// </summary>
    [HideInInspector] public int coin;

    /// <summary>
    /// Setting this to true ends the while loops of the enemy and UFO spawners.
    /// </summary>
    public bool callSpawn = false;


    void Start()
    {
        SoundManager.Instance.PlayMusic(SoundManager.Instance.bgInGame, true);
        CreateComponent();
        SetupSceen();
        coin = CoinManager.Instance.Coins;
        AdmobSetting.instance.showBanner();
    }

    private void Update()
    {
        // Refreshed every frame so coins gained anywhere show at once.
        coinTxt.text = CoinManager.Instance.Coins.ToString();
    }
    private void CreateComponent()
    {
        effectSaiyan.SetActive(true);
        gameOverPanel.SetActive(false);
        winPanel.SetActive(false);
        playerImg = playerImg.GetComponent<SpriteRenderer>();
        mainBG = mainBG.GetComponent<SpriteRenderer>();
    }

    private void SetupSceen()
    {
        imgDaudo.fillAmount = 0;
        imgDauxanh.fillAmount = 0;
        playerImg.sprite = SpriteManager.Instance.avatarPlayerGame[CharacterData.Instance.posChar].listSprite[0];
        // Only fighters from index 4 on have avatar variants per level: NORMAL uses sprite 0,
        // CHAMP uses 1 and any other level uses 2. Lower indices always use sprite 0.
        if (CharacterData.Instance.posChar >= 4)
        {
            if (CharacterData.Instance.currentChar.stateLevel == LEVEL.NORMAL)
            {
                playerAvatarImg.sprite = SpriteManager.Instance.avatarBoardPlayer[CharacterData.Instance.posChar].listSprite[0];
            }
            else if (CharacterData.Instance.currentChar.stateLevel == LEVEL.CHAMP)
            {
                playerAvatarImg.sprite = SpriteManager.Instance.avatarBoardPlayer[CharacterData.Instance.posChar].listSprite[1];
            }
            else
            {
                playerAvatarImg.sprite = SpriteManager.Instance.avatarBoardPlayer[CharacterData.Instance.posChar].listSprite[2];
            }
        }
        else
        {
            playerAvatarImg.sprite = SpriteManager.Instance.avatarBoardPlayer[CharacterData.Instance.posChar].listSprite[0];
        }
        bossAvatarImg.sprite = SpriteManager.Instance.avatarBoardBoss[StageController.Instance.currentPlanet];

        // One random sprite is shared by every ground piece, and one by every mountain piece. Each
        // object piece below draws its own sprite from the current planet's set.
        int rand = Random.Range(0, SpriteManager.Instance.botBG.Count);
        foreach (var item in botBG)
        {
            item.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.botBG[rand];
        }

        int rand2 = Random.Range(0, SpriteManager.Instance.mountainBG.Count);
        foreach (var item in mountainBG)
        {
            item.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.mountainBG[rand2];
        }

        foreach (var item in objectBG)
        {
            int rand3 = Random.Range(0, SpriteManager.Instance.objectList[StageController.Instance.currentPlanet].listSprite.Length);
            item.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.objectList[StageController.Instance.currentPlanet].listSprite[rand3];
        }

        // The main background is chosen by planet, then by stage within that planet.
        mainBG.sprite = SpriteManager.Instance.mainBG[StageController.Instance.currentPlanet].listSprite[StageController.Instance.currentStage];
        LoadDauText();
    }

    public void LoadMenuSceen()
    {
        SceneManager.LoadScene("Menu");
        AdmobSetting.instance.hidebanner();
    }

    public void ReloadSceen()
    {
        SceneManager.LoadScene("PlayTest");
    }

    public void CharShow()
    {
        SceneManager.LoadScene("Menu");
        // SceneManager.LoadScene finishes on the next frame, so this flag is already set when the
        // menu scene starts.
        StageController.Instance.isChoosePlayer = true;
    }

    public void LoadDauText()
    {
        // A potion count of zero disables that potion's button; the counts are only displayed
        // here.
        if (StageController.Instance.numDauDo == 0)
        {
            daudoBtn.interactable = false;
        }
        if (StageController.Instance.numDauXanh == 0)
        {
            dauxanhBtn.interactable = false;
        }
        txtNumDo.text = StageController.Instance.numDauDo + "";
        txtNumXanh.text = StageController.Instance.numDauXanh + "";
    }

    public void LoadStageChoose()
    {
        SceneManager.LoadScene("Menu");
        StageController.Instance.isChooseStage = true;
    }

    public void DauDoClicked()
    {
        Instantiate(Resources.Load("effDau"), PlayerControl.Instance.transform.position, Quaternion.identity);
        PlayerControl.Instance.heart = healthPlayerSld.maxValue;
        healthPlayerSld.value = PlayerControl.Instance.heart;
        StartCoroutine(DelayDau(imgDaudo, daudoBtn));
    }

    IEnumerator DelayDau(Image img, Button btn)
    {
        float time = 30;
        img.fillAmount = 1;
        btn.interactable = false;
        // Thirty one-second ticks each remove 0.033333335f, about 1/30, so the dial empties as the
        // cooldown runs out. The button comes back only once the fill reads 0.
        while (time != 0)
        {

            yield return new WaitForSeconds(1);
            img.fillAmount -= 0.033333335f;
            time--;
        }

        if (img.fillAmount == 0)
        {
            btn.interactable = true;
        }
    }

    public void DauXanhClicked()
    {
        Instantiate(Resources.Load("effDau"), PlayerControl.Instance.transform.position, Quaternion.identity);
        PlayerControl.Instance.mana = manaPlayerSld.maxValue;
        manaPlayerSld.value = PlayerControl.Instance.mana;
        StartCoroutine(DelayDau(imgDauxanh, dauxanhBtn));
    }
}
