/*
 * Exercises the shop scene. Each test loads it from the menu, taps roster buttons by index, and
 * drives unlocking, stat and skill upgrades and the diamond trade through its buttons. Coins are
 * given or taken through CoinManager before the taps. Results are read from screen lines under
 * Canvas/shopUI and its panels. Saved reads the roster from PlayerPrefs, so its assertions show
 * what was written to storage, not only what is in memory.
 */
using System.Linq;
using SgLib;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Path prefix shared by every fighter button cloned into the roster list.
    /// </summary>
    const string Roster = "Canvas/shopUI/contentPnl/CharButton(Clone)";

    /// <summary>
    /// Parses the saved roster JSON afresh on each call and returns the fighter at that index.
    /// </summary>
    static Character Saved(int id) => JsonUtility.FromJson<ListChar>(PlayerPrefs.GetString(KEY.KEY_CHAR)).charList[id];

    static void OpenShopOn(int fighter)
    {
        Click("LoadShopSceen");
        Click("CharButton", fighter);
    }

    [Fact]
    public void TheRosterShowsEveryFighterAndTappingOneShowsWhatItOffers()
    {
        Click("LoadShopSceen");
        // Ten fighters are listed and nine show a lock, and a locked fighter's avatar is drawn
        // black.
        Assert.Equal(10, Lines(Roster + "/nameTxt").Count);
        Assert.Equal(Roster + "/infoTxt: text=\"Fighter 2 of the roster\"", Lines(Roster + "/infoTxt")[1]);
        Assert.Equal(new[] { Roster + "/avatar: sprite=avatarPlayer[0][0]", Roster + "/avatar: sprite=avatarPlayer[1][0] color=(0, 0, 0, 1)" },
            Lines(Roster + "/avatar").Take(2));
        Assert.Equal(9, Lines(Roster + "/lock_Img").Count);
        Assert.Contains("text=\"0\"", Line("Canvas/shopUI/diamondTxt"));
        // A locked fighter shows its price of 500 and the unlock button. Stat and skill upgrades
        // appear only for an unlocked one.
        Click("CharButton", 1);
        Assert.Equal("Canvas/shopUI/avatarChoosen: sprite=avatarFullPlayer[1][0]", Line("Canvas/shopUI/avatarChoosen"));
        Assert.Contains("text=\"500\"", Line("Canvas/shopUI/priceImg/priceTxt"));
        Assert.NotNull(Line("Canvas/shopUI/UnlockBtnClicked"));
        Assert.Null(Line("Canvas/shopUI/ShowStatUpgrade"));
        Click("CharButton", 0);
        Assert.Null(Line("Canvas/shopUI/UnlockBtnClicked"));
        Assert.Null(Line("Canvas/shopUI/priceImg"));
        Assert.NotNull(Line("Canvas/shopUI/ShowStatUpgrade"));
        Assert.NotNull(Line("Canvas/shopUI/ShowSkillUpgrade"));
    }

    [Fact]
    public void UnlockingPaysThePriceWhenTheCoinsAreThereAndAlertsWhenNot()
    {
        OpenShopOn(1);
        // With no coins, unlocking shows an alert and saves nothing.
        Click("UnlockBtnClicked");
        Assert.NotNull(Line("Canvas/alertPnl/CloseAlertPnl"));
        Assert.True(Saved(1).isLocked);
        Click("CloseAlertPnl");
        // 600 coins pay the 500 price, leaving 100. The fighter is saved unlocked, its avatar
        // loses the black tint, and its unlock clip plays.
        CoinManager.Instance.AddCoins(600);
        Click("UnlockBtnClicked");
        Assert.Equal(100, CoinManager.Instance.Coins);
        Assert.False(Saved(1).isLocked);
        Assert.Equal(Roster + "/avatar: sprite=avatarPlayer[1][0]", Lines(Roster + "/avatar")[1]);
        Assert.Contains("clip=listPlayerSound[1].unlock", Screen);
        // The got panel reaches full size by 0.35 seconds and is gone after about two.
        Assert.NotNull(Line("Canvas/gotPnl/gotImg"));
        Wait(0.35f);
        Assert.Equal(1f, GameObject.Find("gotPnl").transform.localScale.x, 2);
        Wait(1.7f);
        Assert.Null(Line("Canvas/gotPnl/gotImg"));
        // The 750 added to the 100 left buy fighter 2. After the panel closes, reselecting it
        // shows upgrades in place of the unlock button.
        CoinManager.Instance.AddCoins(750);
        Click("CharButton", 2);
        Click("UnlockBtnClicked");
        Wait(2.1f);
        Click("CharButton", 2);
        Assert.Null(Line("Canvas/shopUI/UnlockBtnClicked"));
        Assert.NotNull(Line("Canvas/shopUI/ShowStatUpgrade"));
    }

    [Fact]
    public void HealthAndManaUpgradesPayRaiseCapAndLevelTheFighterUp()
    {
        // The health bar starts half full.
        CoinManager.Instance.AddCoins(500);
        OpenShopOn(0);
        Click("ShowStatUpgrade");
        Assert.Equal("Canvas/statUpgradePnl/healImg: sprite=healImg fill=0.5", Line("Canvas/statUpgradePnl/healImg"));
        // Six taps spend 250 of the 500 coins and bring health to 200. That saves CHAMP and
        // switches the avatar to form 1.
        for (int i = 0; i < 6; i++)
        {
            Click("UpgradeHealthBtnCicked");
        }
        Assert.Equal(250, CoinManager.Instance.Coins);
        Assert.Equal(200f, Saved(0).health);
        Assert.Equal(LEVEL.CHAMP, Saved(0).stateLevel);
        Assert.Equal("Canvas/statUpgradePnl/avatarStat: sprite=avatarFullPlayer[0][1]", Line("Canvas/statUpgradePnl/avatarStat"));
        // Three mana taps bring mana to 160, which with health 200 saves SUPER; the shop avatar
        // also moves to form 2.
        Click("UpgradeManaBtnCicked");
        Click("UpgradeManaBtnCicked");
        Click("UpgradeManaBtnCicked");
        Assert.Equal(160f, Saved(0).mana);
        Assert.Equal(LEVEL.SUPER, Saved(0).stateLevel);
        Assert.Equal("Canvas/statUpgradePnl/manaImg: sprite=manaImg fill=0.8", Line("Canvas/statUpgradePnl/manaImg"));
        Assert.Equal("Canvas/shopUI/avatarChoosen: sprite=avatarFullPlayer[0][2]", Line("Canvas/shopUI/avatarChoosen"));
        // After 100 coins are removed, the next mana tap cannot be paid: an alert shows and the
        // saved mana stays 160.
        CoinManager.Instance.RemoveCoins(100);
        Click("UpgradeManaBtnCicked");
        Assert.NotNull(Line("Canvas/alertPnl/CloseAlertPnl"));
        Assert.Equal(160f, Saved(0).mana);
    }

    [Fact]
    public void SkillUpgradesRaiseDamageUpToTheMaximumLevelAndWalkTheFighters()
    {
        // Fighter 5 is unlocked so NextPlayer has a fighter to move to.
        Fighters[5].isLocked = false;
        CoinManager.Instance.AddCoins(500);
        OpenShopOn(0);
        Click("ShowSkillUpgrade");
        Assert.Contains("text=\"1/5\"", Line("Canvas/upgradePnl/listSkill[0]/percentLevel"));
        Assert.Contains("text=\"Super Beam\"", Line("Canvas/upgradePnl/lastSkillPnl/nameTxt"));
        // Five taps from 1/5 stop at 5/5 with damage 50, spending 400 coins, and the level is
        // saved.
        for (int i = 0; i < 5; i++)
        {
            Click("UpgradeSkill1");
        }
        Assert.Contains("text=\"5/5\"", Line("Canvas/upgradePnl/listSkill[0]/percentLevel"));
        Assert.Contains("text=\"50\"", Line("Canvas/upgradePnl/listSkill[0]/damageTxt"));
        Assert.Equal(100, CoinManager.Instance.Coins);
        Assert.Equal(5, Saved(0).listSkill[0].level);
        // The 100 coins left do not pay for the second skill, so an alert shows and it stays at
        // level 1.
        Click("UpgradeSkill2");
        Assert.NotNull(Line("Canvas/alertPnl/CloseAlertPnl"));
        Assert.Equal(1, Saved(0).listSkill[1].level);
        Click("CloseAlertPnl");
        // NextPlayer moves to Fighter 6, which shows no last skill name, and BackPlayer returns to
        // Fighter 1.
        Click("NextPlayer");
        Assert.Contains("Fighter 6", Line("Canvas/upgradePnl/namePlayer"));
        Assert.Null(Line("Canvas/upgradePnl/lastSkillPnl/nameTxt"));
        Click("BackPlayer");
        Assert.Contains("Fighter 1", Line("Canvas/upgradePnl/namePlayer"));
    }

    [Fact]
    public void TwentyDiamondsTradeForTwoHundredCoins()
    {
        // Diamonds are seeded straight into PlayerPrefs under Diamons before the shop loads.
        PlayerPrefs.SetInt("Diamons", 25);
        Click("LoadShopSceen");
        // One trade turns 20 of the 25 diamonds into 200 coins. A second tap with only 5 left
        // changes nothing.
        Click("CheckCoinForTrade");
        Assert.Contains("text=\"200\"", Line("Canvas/shopUI/coinTxt"));
        Assert.Contains("text=\"5\"", Line("Canvas/shopUI/diamondTxt"));
        Click("CheckCoinForTrade");
        Assert.Equal(200, CoinManager.Instance.Coins);
        Assert.Equal(5, CoinManager.Instance.Diamons);
    }

    [Fact]
    public void TheShopGoesBackToTheMenu()
    {
        Click("LoadShopSceen");
        Click("LoadSceenMenu");
        // Back in the menu the start panel shows and ShopManager is gone.
        Assert.NotNull(Line("Canvas/startUI/PlayBtnClicked"));
        Assert.Null(ShopManager.Instance);
    }
}
