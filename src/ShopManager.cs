/*
 * Runs the character shop screen. On start it builds one button per character from CharacterData.
 * Clicking a button records that character as current (currentChar and posChar) and switches the
 * side panel between the unlock price and the stat and skill buttons. The unlock, health, mana and
 * skill handlers check the CoinManager balance, change the selected entry in CharacterData's list,
 * charge coins, then refresh the board button, the coin labels and the saved data. These handlers
 * index charList by posChar or currentChar.id, so a character must have been selected first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgLib;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class ShopManager : ManualSingletonMono<ShopManager>
{
    [Header("Create System")]
    public GameObject[] simpleBtn;
    /// <summary>
    /// Holds one button per charList entry, in list order, so a button's position here equals its
    /// character's position in charList; UpdateBoardChar depends on this.
    /// </summary>
    public List<GameObject> listCharBtn = new List<GameObject>();
    /// <summary>
    /// Only the first entry is used, as the parent for the instantiated character buttons.
    /// </summary>
    public Transform[] contentPnl;

    [Header("ShopUI Controller")]
    public GameObject shopUI;
    public GameObject lastSkillPnl;
    public GameObject unlockBtn;
    public GameObject statBtn;
    public GameObject skillBtn;
    public GameObject priceImg;
    public Image avatarChoosen;
    public Text priceTxt;
    public Text coinTxt;
    public Text diamondTxt;
    public GameObject gotPnl;

    [Header("UpgradeSkillPnl")]
    public GameObject upgradePnl;
    public Image avatarUpgrade;
    public GameObject[] listStar;
    public Text namePlayer;

    [Header("UpgradeStatPnl")]
    public GameObject statUpgradePnl;
    public Image avatarStat;
    public GameObject[] listStarStat;
    public Text nameStatTxt;
    public Text coinHealTxt;
    public Text coinManaTxt;
    public Image healImg;
    public Image manaImg;

    public GameObject alertPnl;

    [Header("Skill")]
    public List<SkillObject> listSkill;

    /// <summary>
    /// Seconds the unlock confirmation panel stays visible in ShowGotPlayer.
    /// </summary>
    public float timeShowGotPnl;

    [SerializeField]
    private string DataText;



    void Start()
    {
        ShowShop();
    }

    public void ShowShop()
    {
        // Reset runs before building the list so the preview avatar, price and unlock button start
        // hidden until a character is clicked.
        Reset();
        CreateListChar(simpleBtn[0], contentPnl[0]);
        UpdateAllCoin();
    }

    public void Reset()
    {
        shopUI.SetActive(true);
        gotPnl.SetActive(false);
        upgradePnl.SetActive(false);
        avatarChoosen.gameObject.SetActive(false);
        unlockBtn.SetActive(false);
        priceImg.SetActive(false);
    }

    /// <summary>
    /// Instantiates one button per character and appends it to listCharBtn, so calling this again
    /// adds a second set of buttons. The avatar sprite index follows stateLevel (NORMAL 0, CHAMP 1,
    /// anything else 2), the same mapping CheckState returns.
    /// </summary>
    public void CreateListChar(GameObject simple, Transform content)
    {
        foreach (Character c in CharacterData.Instance.listChar.charList)
        {
            GameObject newObj = Instantiate(simple, content);
            CharButton charBtn = newObj.GetComponent<CharButton>();
            charBtn.isLocked = c.isLocked;
            charBtn.infoTxt.text = c.info;
            charBtn.nameTxt.text = c.name;
            if (c.stateLevel == LEVEL.NORMAL)
            {
                charBtn.avatar.sprite = SpriteManager.Instance
               .avatarPlayer[c.id].listSprite[0];
            }
            else if (c.stateLevel == LEVEL.CHAMP)
            {
                charBtn.avatar.sprite = SpriteManager.Instance
               .avatarPlayer[c.id].listSprite[1];
            }
            else
            {
                charBtn.avatar.sprite = SpriteManager.Instance
               .avatarPlayer[c.id].listSprite[2];
            }

            if (!charBtn.isLocked)
            {               
                charBtn.lock_Img.gameObject.SetActive(false);
            }
            else
            {                
                charBtn.avatar.color = Color.black;
                unlockBtn.SetActive(false);
                priceImg.SetActive(false);
            }
            // Each lambda captures its own loop character, so every button selects its own entry.
            // posChar is set to c.id, which later handlers use as the charList index.
            charBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                CharacterData.Instance.currentChar = c;
                CharacterData.Instance.posChar = c.id;
                // Reads c.isLocked when clicked rather than when built, so a character unlocked
                // later shows the stat and skill buttons.
                if (!c.isLocked)
                {
                    avatarChoosen.gameObject.SetActive(true);
                    avatarChoosen.sprite = SpriteManager.Instance
                        .avatarFullPlayer[c.id].listSprite[CheckState(c)];
                    statBtn.SetActive(true);
                    skillBtn.SetActive(true);
                    unlockBtn.SetActive(false);
                    priceImg.SetActive(false);
                }
                else
                {

                    avatarChoosen.gameObject.SetActive(true);
                    priceImg.SetActive(true);
                    // A locked character always previews sprite 0, whatever its stateLevel.
                    avatarChoosen.sprite = SpriteManager.Instance
                   .avatarFullPlayer[c.id].listSprite[0];
                    priceTxt.text = c.price.ToString();
                    unlockBtn.SetActive(true);
                    statBtn.SetActive(false);
                    skillBtn.SetActive(false);
                }
            });
            listCharBtn.Add(newObj);
        }

    }
    /// <summary>
    /// Redraws only the button of the current character. It finds that button by counting through
    /// listCharBtn and treating currentChar.id as the position, so ids must match charList
    /// positions.
    /// </summary>
    private void UpdateBoardChar()
    {
        int i = 0;
        foreach (GameObject newObj in listCharBtn)
        {
            if (i == CharacterData.Instance.currentChar.id)
            {
                CharButton charBtn = newObj.GetComponent<CharButton>();
                charBtn.isLocked = CharacterData.Instance.currentChar.isLocked;             
                if (CharacterData.Instance.listChar.
                    charList[i].stateLevel == LEVEL.NORMAL)
                {
                    charBtn.avatar.sprite = SpriteManager.Instance
                    .avatarPlayer[CharacterData.Instance.currentChar.id].listSprite[0];
                }
                else if (CharacterData.Instance.listChar.
                    charList[CharacterData.Instance.currentChar.id].stateLevel == LEVEL.CHAMP)
                {
                    charBtn.avatar.sprite = SpriteManager.Instance
                    .avatarPlayer[CharacterData.Instance.currentChar.id].listSprite[1];
                }
                else
                {
                    charBtn.avatar.sprite = SpriteManager.Instance
                    .avatarPlayer[CharacterData.Instance.currentChar.id].listSprite[2];
                }
                               
                // Clears the black tint and the lock image applied by CreateListChar, since this
                // runs after an unlock or an upgrade.
                charBtn.avatar.color = Color.white;
                charBtn.lock_Img.gameObject.SetActive(false);                
                unlockBtn.SetActive(false);
                priceImg.SetActive(false);
                // Copies the selection into locals so the listener below reselects this character
                // when clicked.
                int pos = CharacterData.Instance.posChar;
                Character c = CharacterData.Instance.currentChar;

                charBtn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    CharacterData.Instance.currentChar = c;
                    CharacterData.Instance.posChar = pos;
                    statBtn.SetActive(true);
                    skillBtn.SetActive(true);
                });
            }
            i++;
        }
    }

    /// <summary>
    /// The price is cast to int for both the check and the charge. For example, with price 500 and
    /// 480 coins, the alert panel opens and nothing changes.
    /// </summary>
    public void UnlockBtnClicked()
    {
        if (CoinManager.Instance.Coins >= (int)CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar].price)
        {
            CoinManager.Instance.RemoveCoins((int)CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar].price);
            // The entry is unlocked before UpdateBoardChar runs, because that method reads
            // isLocked from currentChar to redraw the button.
            CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar].isLocked = false;
            UpdateBoardChar();
            statBtn.SetActive(true);
            skillBtn.SetActive(true);
            // Saves to PlayerPrefs right after the coins are spent and the entry is unlocked, so
            // the purchase persists.
            SaveDataBase();
            UpdateAllCoin();
            StartCoroutine(ShowGotPlayer(timeShowGotPnl));
        }
        else
        {
            alertPnl.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the unlock panel and plays the selected character's unlock sound from listPlayerSound
    /// at index posChar. The panel hides again after the given number of seconds.
    /// </summary>
    IEnumerator ShowGotPlayer(float time)
    {
        gotPnl.SetActive(true);
        SoundManager.Instance.PlaySound(SoundManager.Instance.
            listPlayerSound[CharacterData.Instance.posChar].unlock, true, 1);
        yield return new WaitForSeconds(time);
        gotPnl.SetActive(false);
    }

    public void UpgradeHealthBtnCicked()
    {
        UpgradeHealth(CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar]);
    }

    public void UpgradeManaBtnCicked()
    {
        UpgradeMana(CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar]);
    }

    /// <summary>
    /// CheckStat runs first so that stateLevel and the avatar sprites match the current health and
    /// mana before the panel is filled.
    /// </summary>
    public void LoadPlayerStat(Character c)
    {
        CheckStat(c);
        nameStatTxt.text = c.name;
        ShowStar(c.currentStar, c.maxStar, listStarStat);
        healImg.fillAmount = c.health / c.maxHealth;
        manaImg.fillAmount = c.mana / c.maxMana;
        coinHealTxt.text = c.coinHealUp.ToString();
        coinManaTxt.text = c.coinManaUp.ToString();
    }

    /// <summary>
    /// The coin check comes before the cap check. With enough coins and health already at
    /// maxHealth, nothing happens and no alert shows. Example: health 90, addHealth 20, maxHealth
    /// 100 gives 110, which is clamped to 100, and the full coinHealUp is still charged.
    /// </summary>
    public void UpgradeHealth(Character c)
    {
        if (CoinManager.Instance.Coins >= c.coinHealUp)
        {
            if (c.health < c.maxHealth)
            {
                c.health += c.addHealth;
                if (c.health > c.maxHealth)
                {
                    c.health = c.maxHealth;
                }
                CoinManager.Instance.RemoveCoins((int)c.coinHealUp);
                healImg.fillAmount = c.health / c.maxHealth;
                // CheckStat re-evaluates the tier after the change, so an upgrade can move the
                // character to CHAMP or SUPER.
                CheckStat(c);
                UpdateBoardChar();
                CharacterData.Instance.SaveDataBase();
                UpdateAllCoin();
            }
        }
        else
        {
            alertPnl.SetActive(true);
        }
    }

    /// <summary>
    /// Follows the same order as UpgradeHealth but with the mana fields. Mana is clamped to maxMana
    /// and the full coinManaUp is charged even when the last step is partial.
    /// </summary>
    public void UpgradeMana(Character c)
    {
        if (CoinManager.Instance.Coins >= c.coinManaUp)
        {
            if (c.mana < c.maxMana)
            {
                c.mana += c.addMana;
                if (c.mana > c.maxMana)
                {
                    c.mana = c.maxMana;
                }
                CoinManager.Instance.RemoveCoins((int)c.coinManaUp);
                manaImg.fillAmount = c.mana / c.maxMana;
                CheckStat(c);
                UpdateBoardChar();
                CharacterData.Instance.SaveDataBase();
                UpdateAllCoin();
            }
        }
        else
        {
            alertPnl.SetActive(true);
        }
    }

    /// <summary>
    /// Works out the tier from how far health plus mana is below its maximum. Example: maxHealth
    /// 200 and maxMana 100 give maxStat 300. A total of 200 to 249 is CHAMP, 250 or more is SUPER.
    /// At 230, the tier becomes CHAMP and sprite 1 is used.
    /// </summary>
    public void CheckStat(Character c)
    {
        float hp = c.health, maxHp = c.maxHealth;
        float mp = c.mana, maxMp = c.maxMana;
        float stat = hp + mp;
        float maxStat = maxHp + maxMp;
        if (stat >= (maxStat - 100) && stat < (maxStat - 50))
        {
            c.stateLevel = LEVEL.CHAMP;
            avatarStat.sprite = SpriteManager.Instance
                .avatarFullPlayer[c.id].listSprite[1];
            avatarChoosen.sprite = SpriteManager.Instance
               .avatarFullPlayer[c.id].listSprite[1];
        }
        else if (stat >= (maxStat - 50))
        {
            c.stateLevel = LEVEL.SUPER;
            avatarStat.sprite = SpriteManager.Instance
               .avatarFullPlayer[c.id].listSprite[2];
            avatarChoosen.sprite = SpriteManager.Instance
               .avatarFullPlayer[c.id].listSprite[2];
        }
        else
        {
            avatarStat.sprite = SpriteManager.Instance
               .avatarFullPlayer[c.id].listSprite[0];
            avatarChoosen.sprite = SpriteManager.Instance
               .avatarFullPlayer[c.id].listSprite[0];
        }
    }

    public void ShowStatUpgrade()
    {
        statUpgradePnl.SetActive(true);
        LoadPlayerStat(CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar]);
    }

    /// <summary>
    /// Indexes charList by currentChar.id, while the stat panel uses posChar. The button listeners
    /// set both to the same value.
    /// </summary>
    public void ShowSkillUpgrade()
    {
        upgradePnl.SetActive(true);
        LoadPlayerUpgrade(CharacterData.Instance.
            listChar.charList[CharacterData.Instance.currentChar.id]);
    }

    public void LoadPlayerUpgrade(Character c)
    {
        avatarUpgrade.sprite = SpriteManager.Instance
                        .avatarFullPlayer[c.id].listSprite[CheckState(c)];
        namePlayer.text = c.name;
        ShowStar(c.currentStar, c.maxStar, listStar);

        int i = 0;
        // The fourth skill panel shows for exactly four skills and hides for three. Any other
        // count leaves it as it was.
        if (c.listSkill.Count == 3)
        {
            ShopManager.Instance.lastSkillPnl.SetActive(false);
        }
        else if (c.listSkill.Count == 4)
        {
            ShopManager.Instance.lastSkillPnl.SetActive(true);
        }
        // Fills the SkillObject slots in order, one per character skill. Slots beyond the
        // character's skill count keep their previous contents.
        foreach (SkillObject skillObject in listSkill)
        {
            if (i < c.listSkill.Count)
            {
                skillObject.skilImg.sprite = SpriteManager.Instance
                .skillPlayer[c.id].listSprite[i];
                skillObject.nameTxt.text = c.listSkill[i].name;
                skillObject.damageTxt.text = c.listSkill[i].damage.ToString();
                skillObject.coinUpgrade.text = c.listSkill[i].coinUpgrade.ToString();
                // Shows progress as level over maxLevel, for example "2/5".
                skillObject.percentLevel.text = c.listSkill[i].level + "/" + c.listSkill[i].maxLevel;
                i++;
            }
        }
    }

    public int CheckState(Character c)
    {
        if (c.stateLevel == LEVEL.NORMAL)
        {
            return 0;
        }
        else if (c.stateLevel == LEVEL.CHAMP)
        {
            return 1;
        }
        else
            return 2;
    }

    /// <summary>
    /// Turns every star on, then turns off each one at position num or later. Example: num 2 with
    /// five stars leaves stars 0 and 1 visible. A num at or above the list length shows them all.
    /// </summary>
    void ShowStar(int num, int maxNum, GameObject[] list)
    {
        foreach (GameObject star in list)
        {
            star.SetActive(true);
        }
        int i = 0;
        foreach (GameObject star in list)
        {
            if (i >= num)
            {
                star.SetActive(false);
            }
            i++;
        }
    }

    /// <summary>
    /// CharacterData moves posChar first, and then the skill panel reloads for the new position.
    /// Only the skill panel is refreshed here, not the stat panel.
    /// </summary>
    public void NextPlayer()
    {
        CharacterData.Instance.NextPlayer();
        LoadPlayerUpgrade(CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar]);
    }

    public void BackPlayer()
    {
        CharacterData.Instance.BackPlayer();
        LoadPlayerUpgrade(CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar]);
    }
    /// <summary>
    /// Handles skill 0. With enough coins and the level below max, it adds addDamage, raises the
    /// level and charges coinUpgrade. The panel, coin labels, save and board refresh run even when
    /// the skill is already maxed, in which case nothing is charged.
    /// </summary>
    public void UpgradeSkill1()
    {
        if (CoinManager.Instance.Coins >= CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar].listSkill[0].coinUpgrade)
        {
            if (CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar].listSkill[0].level
                < CharacterData.Instance.
                currentChar.listSkill[0].maxLevel)
            {
                CharacterData.Instance.
                    listChar.charList[CharacterData.Instance.posChar].
                    listSkill[0].damage += CharacterData.Instance.currentChar.listSkill[0].addDamage;
                CharacterData.Instance.
                    listChar.charList[CharacterData.Instance.posChar].listSkill[0].level++;
                CoinManager.Instance.RemoveCoins((int)CharacterData.Instance.
                currentChar.listSkill[0].coinUpgrade);
            }
            LoadPlayerUpgrade(CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar]);
            UpdateAllCoin();
            CharacterData.Instance.SaveDataBase();
            UpdateBoardChar();
        }
        else
        {
            alertPnl.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as UpgradeSkill1 for skill 1. The coin requirement is read from currentChar rather
    /// than from the charList entry.
    /// </summary>
    public void UpgradeSkill2()
    {
        if (CoinManager.Instance.Coins >= CharacterData.Instance.
            currentChar.listSkill[1].coinUpgrade)
        {
            if (CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar].listSkill[1].level
                < CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar].listSkill[1].maxLevel)
            {
                CharacterData.Instance.
                    listChar.charList[CharacterData.Instance.posChar].
                    listSkill[1].damage += CharacterData.Instance.currentChar.listSkill[1].addDamage;
                CharacterData.Instance.
                    listChar.charList[CharacterData.Instance.posChar].listSkill[1].level++;
                CoinManager.Instance.RemoveCoins((int)CharacterData.Instance.
                    currentChar.listSkill[1].coinUpgrade);
            }
            LoadPlayerUpgrade(CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar]);
            UpdateAllCoin();
            CharacterData.Instance.SaveDataBase();
            UpdateBoardChar();
        }
        else
        {
            alertPnl.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as UpgradeSkill1 for skill 2.
    /// </summary>
    public void UpgradeSkill3()
    {
        if (CoinManager.Instance.Coins >= CharacterData.Instance.
            listChar.charList[CharacterData.Instance.posChar].listSkill[2].coinUpgrade)
        {
            if (CharacterData.Instance.listChar.
                charList[CharacterData.Instance.posChar].listSkill[2].level
                < CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar].listSkill[2].maxLevel)
            {
                CharacterData.Instance.
                    listChar.charList[CharacterData.Instance.posChar].
                    listSkill[2].damage += CharacterData.Instance.currentChar.listSkill[2].addDamage;
                CharacterData.Instance.
                    listChar.charList[CharacterData.Instance.posChar].listSkill[2].level++;
                CoinManager.Instance.RemoveCoins((int)CharacterData.Instance.
                    currentChar.listSkill[2].coinUpgrade);
            }
            LoadPlayerUpgrade(CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar]);
            UpdateAllCoin();
            CharacterData.Instance.SaveDataBase();
            UpdateBoardChar();
        }
        else
        {
            alertPnl.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as UpgradeSkill1 for skill 3, which exists only for characters with four skills.
    /// </summary>
    public void UpgradeSkill4()
    {
        if (CoinManager.Instance.Coins >= CharacterData.Instance.listChar.
            charList[CharacterData.Instance.posChar].listSkill[3].coinUpgrade)
        {
            if (CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar].listSkill[3].level
                < CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar].listSkill[3].maxLevel)
            {
                CharacterData.Instance.listChar.
                    charList[CharacterData.Instance.posChar].
                    listSkill[3].damage += CharacterData.Instance.currentChar.listSkill[3].addDamage;
                CharacterData.Instance.
                    listChar.charList[CharacterData.Instance.posChar].listSkill[3].level++;
                CoinManager.Instance.RemoveCoins((int)CharacterData.Instance.
                    currentChar.listSkill[3].coinUpgrade);
            }
            LoadPlayerUpgrade(CharacterData.Instance.
                listChar.charList[CharacterData.Instance.posChar]);
            UpdateAllCoin();
            CharacterData.Instance.SaveDataBase();
            UpdateBoardChar();
        }
        else
        {
            alertPnl.SetActive(true);
        }
    }

    public void UpdateAllCoin()
    {
        coinTxt.text = CoinManager.Instance.Coins.ToString();
        diamondTxt.text = CoinManager.Instance.Diamons.ToString();
    }

    /// <summary>
    /// Trades a fixed 20 diamonds for 200 coins. Below 20 diamonds it does nothing and shows no
    /// alert.
    /// </summary>
    public void CheckCoinForTrade()
    {
        if (CoinManager.Instance.Diamons >= 20)
        {
            CoinManager.Instance.RemoveDiamons(20);
            CoinManager.Instance.AddCoins(200);
            UpdateAllCoin();
        }
    }

    /// <summary>
    /// Serializes the whole character list to JSON with JsonUtility and stores it in PlayerPrefs
    /// under KEY.KEY_CHAR, overwriting the previous save.
    /// </summary>
    private void SaveDataBase()
    {
        DataText = JsonUtility.ToJson(CharacterData.Instance.listChar);
        PlayerPrefs.SetString(KEY.KEY_CHAR, DataText);
    }

    /// <summary>
    /// Replaces CharacterData's list with one parsed from the saved JSON, so existing references to
    /// the old list no longer reflect the live data.
    /// </summary>
    private void ReadDataBase()
    {
        DataText = PlayerPrefs.GetString(KEY.KEY_CHAR);
        CharacterData.Instance.listChar = new ListChar();
        CharacterData.Instance.listChar =
            JsonUtility.FromJson<ListChar>(DataText);
    }

    public void ButtonClickSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button, true, 1);
    }

    public void LoadSceenMenu()
    {
        // Loads by scene name, so a scene called "Menu" must be in the build settings.
        SceneManager.LoadScene("Menu");
    }
}
