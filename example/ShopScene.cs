/*
 * Builds the Shop1 scene around one ShopManager: a main shop panel with currency labels, a roster
 * prefab and unlock and upgrade buttons, then the got-gift, skill-upgrade, stat-upgrade and alert
 * panels. Each button is named after the ShopManager method it calls, so Host can type those
 * names. The got and alert panels are covering; the upgrade panels are not. The roster prefab from
 * RosterEntry is handed over as simpleBtn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// ShopUI is left out: ShopManager.Start already builds the roster, and a second ShowShop would
    /// stack it.
    /// </summary>
    static void Shop()
    {
        ShopManager shop = Obj("ShopManager").AddComponent<ShopManager>();
        GameObject canvas = Obj("Canvas");

        GameObject ui = shop.shopUI = Obj("shopUI", canvas);
        shop.coinTxt = Label(ui, "coinTxt");
        shop.diamondTxt = Label(ui, "diamondTxt");
        // One content panel and one roster prefab, each wrapped in a one-element array.
        shop.contentPnl = new[] { Obj("contentPnl", ui).transform };
        shop.simpleBtn = new[] { RosterEntry() };
        shop.avatarChoosen = Img(ui, "avatarChoosen");
        // The price label is a child of the price image, so it shows and hides with it.
        shop.priceImg = Img(ui, "priceImg", "priceImg").gameObject;
        shop.priceTxt = Label(shop.priceImg, "priceTxt");
        shop.unlockBtn = Btn(ui, "UnlockBtnClicked", shop.UnlockBtnClicked).gameObject;
        // The stat and skill buttons start inactive, so Host answers "no button" for them until
        // they are shown.
        shop.statBtn = Btn(ui, "ShowStatUpgrade", shop.ShowStatUpgrade, false).gameObject;
        shop.skillBtn = Btn(ui, "ShowSkillUpgrade", shop.ShowSkillUpgrade, false).gameObject;
        Btn(ui, "CheckCoinForTrade", shop.CheckCoinForTrade);
        Btn(ui, "ButtonClickSound", shop.ButtonClickSound);
        Btn(ui, "LoadSceenMenu", shop.LoadSceenMenu);

        // Covering and inactive; while shown only its own objects are reachable, and
        // timeShowGotPnl is set to 2.
        shop.gotPnl = Cover(Obj("gotPnl", canvas, false));
        shop.gotPnl.AddComponent<lbeffgift>();
        Img(shop.gotPnl, "gotImg", "gotImg");
        shop.timeShowGotPnl = 2f;

        GameObject upgrade = shop.upgradePnl = Obj("upgradePnl", canvas);
        shop.avatarUpgrade = Img(upgrade, "avatarUpgrade");
        shop.namePlayer = Label(upgrade, "namePlayer");
        shop.listStar = Stars(upgrade, "listStar", 5);
        shop.listSkill = new List<SkillObject>();
        // Index i holds UpgradeSkill(i + 1), which the loop binds to the button of row i.
        var upgrades = new UnityEngine.Events.UnityAction[] { shop.UpgradeSkill1, shop.UpgradeSkill2, shop.UpgradeSkill3, shop.UpgradeSkill4 };
        for (int i = 0; i < 4; i++)
        {
            // Rows 0 to 2 are listSkill[0] to listSkill[2]; row 3 is named lastSkillPnl.
            GameObject row = Obj(i == 3 ? "lastSkillPnl" : "listSkill[" + i + "]", upgrade);
            shop.listSkill.Add(new SkillObject
            {
                skilImg = Img(row, "skilImg"),
                nameTxt = Label(row, "nameTxt"),
                coinUpgrade = Label(row, "coinUpgrade"),
                percentLevel = Label(row, "percentLevel"),
                damageTxt = Label(row, "damageTxt")
            });
            Btn(row, "UpgradeSkill" + (i + 1), upgrades[i]);
            // Set every pass, so after the loop lastSkillPnl is the fourth row.
            shop.lastSkillPnl = row;
        }
        Btn(upgrade, "BackPlayer", shop.BackPlayer);
        Btn(upgrade, "NextPlayer", shop.NextPlayer);
        // Makes a CloseUpgradePnl button inside the panel, which starts active.
        OpenClose(canvas, upgrade, "upgradePnl");

        // Starts inactive; CloseStatUpgradePnl below is made inside it.
        GameObject stat = shop.statUpgradePnl = Obj("statUpgradePnl", canvas, false);
        shop.avatarStat = Img(stat, "avatarStat");
        shop.nameStatTxt = Label(stat, "nameStatTxt");
        shop.listStarStat = Stars(stat, "listStarStat", 5);
        shop.healImg = Img(stat, "healImg", "healImg");
        shop.coinHealTxt = Label(stat, "coinHealTxt");
        Btn(stat, "UpgradeHealthBtnCicked", shop.UpgradeHealthBtnCicked);
        shop.manaImg = Img(stat, "manaImg", "manaImg");
        shop.coinManaTxt = Label(stat, "coinManaTxt");
        Btn(stat, "UpgradeManaBtnCicked", shop.UpgradeManaBtnCicked);
        OpenClose(canvas, stat, "statUpgradePnl");

        // Covering, so while the alert is up its CloseAlertPnl button is the only one Host
        // reaches.
        shop.alertPnl = Cover(Obj("alertPnl", canvas, false));
        Img(shop.alertPnl, "alertImg", "alertImg");
        OpenClose(canvas, shop.alertPnl, "alertPnl");
    }

    /// <summary>The roster prefab: one entry per fighter.</summary>
    static GameObject RosterEntry()
    {
        // A bare template; its Image, Button and CharButton all sit on the entry itself.
        GameObject entry = Engine.Prefab("CharButton");
        entry.AddComponent<Image>();
        entry.AddComponent<Button>();
        CharButton parts = entry.AddComponent<CharButton>();
        parts.avatar = Img(entry, "avatar");
        // The lock image starts with the "lockImg" sprite; the avatar starts with none.
        parts.lock_Img = Img(entry, "lock_Img", "lockImg");
        parts.nameTxt = Label(entry, "nameTxt");
        parts.infoTxt = Label(entry, "infoTxt");
        return entry;
    }
}
