/*
 * Keeps the fighter roster, the chosen fighter and the boss data alive across scenes, and stores
 * them as JSON in PlayerPrefs. NextPlayer and BackPlayer move posChar round the roster, skip
 * locked fighters and keep currentChar in step. CheckPlayer and CheckEffect turn the current
 * fighter's level and skill levels into small tiers. UpdateDataPlayerFrom merges the saved roster
 * with listChar when their versions differ.
 */
using UnityEngine;

public class CharacterData : ManualSingletonMonoDontDestroyOnLoad<CharacterData>
{
    [Header("DataChar")]

    public ListChar listChar;
    public Character currentChar;
    public int posChar;

    [Header("BossData")]
    public ListBoss dataBoss;
    public Boss currentBoss = new Boss();

    private string DataText;

    public void NextPlayer()
    {
        // Steps forward, wrapping from the last index to 0, until it reaches an unlocked fighter.
        // For example, with 4 entries, posChar 3 and entry 0 locked, it stops at 1. The loop needs
        // at least one unlocked entry to end.
        bool isCheck = false;
        do
        {
            posChar++;
            if (posChar == listChar.charList.Count)
            {
                posChar = 0;
            }
            if (!listChar.charList[posChar].isLocked)
            {
                isCheck = true;
            }
        } while (!isCheck);
        currentChar = listChar.charList[posChar];
    }

    public void UpdateDataPlayerFrom(ListChar list1)
    {
        ListChar data = new ListChar();
        // The saved roster keeps its progress fields. When its version differs, price, info and
        // the health and mana stats are overwritten from listChar, matched by using each saved
        // item's id as an index, and the result is saved back.
        data = JsonUtility.FromJson<ListChar>(PlayerPrefs.GetString(KEY.KEY_CHAR));
        if (listChar.version != data.version)
        {
            data.version = listChar.version;
            foreach (var item in data.charList)
            {
                item.price = listChar.charList[item.id].price;
                item.info = listChar.charList[item.id].info;
                item.maxHealth = listChar.charList[item.id].maxHealth;
                item.addHealth = listChar.charList[item.id].addHealth;
                item.maxMana = listChar.charList[item.id].maxMana;
                item.addMana = listChar.charList[item.id].addMana;
                item.coinHealUp = listChar.charList[item.id].coinHealUp;
                item.coinManaUp = listChar.charList[item.id].coinManaUp;
                item.maxUpgrade = listChar.charList[item.id].maxUpgrade;
            }
            SaveNewData(data);
        }
    }

    public void BackPlayer()
    {
        bool isCheck = false;
        do
        {
            posChar--;
            if (posChar < 0)
            {
                posChar = listChar.charList.Count - 1;
            }
            if (!listChar.charList[posChar].isLocked)
            {
                isCheck = true;
            }
        } while (!isCheck);
        currentChar = listChar.charList[posChar];
    }

    public int CheckPlayer()
    {
        if (currentChar.stateLevel == LEVEL.NORMAL)
        {
            return 0;
        }

        if (currentChar.stateLevel == LEVEL.CHAMP)
        {
            return 1;
        }

        return 2;
    }

    public int CheckEffect()
    {
        int count = 0;
        foreach (var item in currentChar.listSkill)
        {
            count++;
        }

        int check = 0;
        foreach (var item in currentChar.listSkill)
        {
            check += item.level;
        }

        // The tier follows the average skill level: a sum of at least 9 per skill gives 3, at
        // least 6 gives 2, at least 3 gives 1. For example, 4 skills summing to 25 give 2. An
        // empty skill list gives 3.
        if (check >= ((count) * 9))
        {
            return 3;
        }
        else if (check < ((count) * 9) && check >= ((count) * 6))
        {
            return 2;
        }
        else if (check < ((count) * 6) && check >= ((count) * 3))
        {
            return 1;
        }

        return 0;
    }

    public void SaveDataBase()
    {
        DataText = JsonUtility.ToJson(listChar);
        PlayerPrefs.SetString(KEY.KEY_CHAR, DataText);
    }

    public void SaveNewData(ListChar list)
    {
        DataText = JsonUtility.ToJson(list);
        PlayerPrefs.SetString(KEY.KEY_CHAR, DataText);
    }

    public void ReadDataBase()
    {
        DataText = PlayerPrefs.GetString(KEY.KEY_CHAR);
        listChar = new ListChar();
        listChar = JsonUtility.FromJson<ListChar>(DataText);
    }

    public void SaveDataBaseBoss()
    {
        DataText = JsonUtility.ToJson(dataBoss);
        PlayerPrefs.SetString(KEY.KEY_BOSS, DataText);
    }

    public void ReadDataBaseBoss()
    {
        DataText = PlayerPrefs.GetString(KEY.KEY_BOSS);
        dataBoss = new ListBoss();
        dataBoss = JsonUtility.FromJson<ListBoss>(DataText);
    }
}
