/*
 * Drives the tower-defense build menu through touchspawn on the control object: handlers are
 * invoked by name with Engine.Send, touches land on ground points through ScreenOf, and the static
 * moneymanager.currentmoney is set and read directly. Every purchase takes the same steps: choose
 * a defense, touch down and release on ground, send buildIt, then step so the new defense exists.
 * Tapping a built defense opens the sell and upgrade panel, and the later Sell and Upgrade
 * handlers act on that tapped defense. Money starts at 500 in the built scene, as the 420 and 490
 * totals below show.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>touchspawn's jobs on the control object, with moneymanager, touches and Camera.main rays.</summary>
public class TowerDefenseTests : SceneTest
{
    readonly TowerDefenseScene s;
    touchspawn t => s.touchspawn;

    /// <summary>
    /// The scene is rebuilt for each test and stepped once before the test body runs.
    /// </summary>
    public TowerDefenseTests() { s = TowerDefenseScene.Build(); Engine.Step(); }

    /// <summary>
    /// Buys a defense at ground point (x, z) and returns the last object tagged Player that is
    /// found, or null when none exists; the release brings up the buy prompt that buildIt answers.
    /// </summary>
    GameObject Buy(string handler, float x, float z)
    {
        Engine.Send(s.control, handler);
        var p = ScreenOf(x, z);
        Touch(TouchPhase.Began, p.x, p.y);
        Touch(TouchPhase.Ended, p.x, p.y);
        Engine.Send(s.control, "buildIt");
        Engine.Step();
        var all = GameObject.FindGameObjectsWithTag("Player");
        return all.Length == 0 ? null : all[all.Length - 1];
    }

    [Fact]
    public void MenuOpensAndClosesTheDefensePieces()
    {
        Engine.Send(s.control, "SpawnShow");
        Assert.True(t.pieces.activeSelf);
        Assert.True(t.closebutton.activeSelf);
        Assert.False(t.spawnbutton.activeSelf);
        Engine.Send(s.control, "Switchbool");
        Assert.False(t.pieces.activeSelf);
        Assert.False(t.closebutton.activeSelf);
        Assert.True(t.spawnbutton.activeSelf);
    }

    [Fact]
    public void EachDefenseButtonChoosesItsOwnDefenseOnlyWhenMoneyCoversItsCost()
    {
        for (int i = 1; i <= 26; i++)
        {
            // The 26th handler is spelled differently from the other 25.
            string handler = i == 26 ? "ChangeActivateto26" : "ChangeActiveto" + i;
            moneymanager.currentmoney = 5000;
            Engine.Send(s.control, handler);
            Assert.True(t.soldierchosen, handler);
            Assert.Equal(i, t.whichIsActive);

            // towerCost now holds defense i's price, so one coin less must leave the choice
            // unmade; resetting whichIsActive to 0 shows whether the handler wrote anything.
            moneymanager.currentmoney = t.towerCost - 1;
            t.whichIsActive = 0;
            Engine.Send(s.control, handler);
            Assert.False(t.soldierchosen, handler);
            Assert.Equal(0, t.whichIsActive);
        }
    }

    [Fact]
    public void DragShowsThePreviewOverTheGroundAndBuyBuildsTheChosenDefenseThere()
    {
        Engine.Send(s.control, "ChangeActiveto3");
        var p = ScreenOf(6, 2);
        Touch(TouchPhase.Began, p.x, p.y);
        // The preview follows the ground point under the touch, checked to one decimal place.
        Assert.Equal(6f, t.defensepieceshow.transform.position.x, 1);
        Assert.Equal(2f, t.defensepieceshow.transform.position.z, 1);
        Assert.True(t.sniper.activeSelf);
        Assert.False(t.pistol.activeSelf);
        Assert.Same(t.RealSniper, t.turret);
        var rock = Make("rock"); // the drag ends over something that is not ground
        rock.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        rock.transform.position = new Vector3(-6, 0, 6);
        var r = ScreenOf(-6, 6);
        Touch(TouchPhase.Moved, r.x, r.y);
        // Moving over the rock keeps the preview at its last ground spot.
        Assert.Equal(6f, t.defensepieceshow.transform.position.x, 1);

        Touch(TouchPhase.Ended, r.x, r.y);
        Assert.True(t.buyprompt.activeSelf);
        var q = ScreenOf(-6, -2);
        Touch(TouchPhase.Ended, q.x, q.y); // a later release keeps the first spot
        Engine.Send(s.control, "buildIt");
        Engine.Step();

        var built = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("RealSniper(Clone)", built.name);
        Assert.Equal(6f, built.transform.position.x, 1);
        Assert.Equal(2f, built.transform.position.z, 1);
        // The 80-coin sniper comes off the starting 500, and the instance's playerhealth records
        // its cost.
        Assert.Equal(420, moneymanager.currentmoney);
        Assert.Equal(80, built.GetComponent<playerhealth>().cost);
        Assert.False(t.buyprompt.activeSelf);
        Assert.Equal(t.defensewait.position, t.defensepieceshow.transform.position);
    }

    [Fact]
    public void BuyBuildsNothingWhenMoneyFellShortAndCancelParksThePreview()
    {
        Engine.Send(s.control, "ChangeActiveto9");
        var p = ScreenOf(3, 3);
        Touch(TouchPhase.Began, p.x, p.y);
        Touch(TouchPhase.Ended, p.x, p.y);
        // Defense 9 costs more than the 100 left, so buildIt builds and charges nothing, yet the
        // choice stays selected.
        moneymanager.currentmoney = 100;
        Engine.Send(s.control, "buildIt");
        Engine.Step();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
        Assert.Equal(100, moneymanager.currentmoney);
        Assert.True(t.soldierchosen);

        Touch(TouchPhase.Began, p.x, p.y);
        Engine.Send(s.control, "forceFalsebool");
        Assert.False(t.soldierchosen);
        Assert.False(t.buyprompt.activeSelf);
        Assert.Equal(t.defensewait.position, t.defensepieceshow.transform.position);
    }

    [Fact]
    public void TappingADefenseOffersHalfItsCostAndSellPaysItAndRemovesIt()
    {
        // Buying the pistol leaves 480 and selling it for half, 10, gives 490; the upgrade labels
        // show the first-tier prices charged in the upgrade test.
        var pistol = Buy("ChangeActiveto1", 5, 0); // costs 20
        var p = ScreenOf(5, 0);
        Touch(TouchPhase.Began, p.x, p.y);
        Assert.True(t.sellbutton.activeSelf);
        Assert.True(t.cancelSell.activeSelf);
        Assert.Equal("+10", t.SellText.text);
        Assert.Equal("+40", t.upgradeDamText.text);
        Assert.Equal("+30", t.upgradeFireText.text);
        Assert.Equal("+50", t.upgradeHealthText.text);

        Engine.Send(s.control, "Sell");
        Engine.Step();
        Assert.True(pistol == null);
        Assert.Equal(490, moneymanager.currentmoney);
        Assert.False(t.sellbutton.activeSelf);
    }

    [Fact]
    public void ARadarGivesTheDefensesNearItTheLongRangeUntilItIsSold()
    {
        // Defenses at x 4 and -4 lie within the radar's 10-unit radius of x 0, whether bought
        // before or after it, and go from 15 to 25; the one at x 20 keeps 15.
        var near = Buy("ChangeActiveto1", 4, 0).GetComponent<playergunselect>();
        var radar = Buy("ChangeActiveto23", 0, 0); // radius 10
        var later = Buy("ChangeActiveto1", -4, 0).GetComponent<playergunselect>();
        var far = Buy("ChangeActiveto1", 20, 0).GetComponent<playergunselect>();
        Engine.Run(5f);
        Assert.Equal(25f, near.laserrange);
        Assert.Equal(25f, near.radius);
        Assert.Equal(25f, later.laserrange);
        Assert.Equal(15f, far.laserrange);
        Assert.Equal(15f, radar.GetComponent<playergunselect>().laserrange); // mass 7: not itself

        // Tapping the radar selects it, so Sell removes it and the boost falls back to 15.
        var p = ScreenOf(0, 0);
        Touch(TouchPhase.Began, p.x, p.y);
        Engine.Send(s.control, "Sell");
        Engine.Step();
        Assert.True(radar == null);
        Assert.Equal(15f, near.laserrange);
        Assert.Equal(15f, near.radius);
    }

    [Fact]
    public void TheSellPanelStaysUntilClosedAndThenATapElsewhereHidesIt()
    {
        Buy("ChangeActiveto1", 5, 0);
        var p = ScreenOf(5, 0);
        Touch(TouchPhase.Began, p.x, p.y);
        // While the panel is open a ground tap leaves it up; only after CloseSell does a ground
        // tap hide a shown panel.
        var ground = ScreenOf(-10, -10);
        Touch(TouchPhase.Began, ground.x, ground.y);
        Assert.True(t.sellbutton.activeSelf);
        Engine.Send(s.control, "CloseSell");
        Assert.False(t.sellbutton.activeSelf);
        Assert.False(t.cancelSell.activeSelf);

        t.sellbutton.SetActive(true);
        Touch(TouchPhase.Began, ground.x, ground.y);
        Assert.False(t.sellbutton.activeSelf);
    }

    [Fact]
    public void UpgradesChargeEachTierOnlyWhenMoneyCoversIt()
    {
        var pistol = Buy("ChangeActiveto1", 5, 0);
        var p = ScreenOf(5, 0);
        Touch(TouchPhase.Began, p.x, p.y);
        var gun = pistol.GetComponent<playergunselect>();
        var hp = pistol.GetComponent<playerhealth>();
        moneymanager.currentmoney = 1000;

        // Each fire-time tier divides repeattimer by 1.5: 1, then 0.667, then 0.444; the third
        // call charges nothing, so 30 + 60 leaves 910.
        Engine.Send(s.control, "UpgradeFireTime");
        Assert.Equal(1f / 1.5f, gun.repeattimer, 4);
        Engine.Send(s.control, "UpgradeFireTime");
        Assert.Equal(1f / 1.5f / 1.5f, gun.repeattimer, 4);
        Engine.Send(s.control, "UpgradeFireTime");
        Assert.Equal(1000 - 30 - 60, moneymanager.currentmoney);

        // Damage tiers add 12 then 18 to 25, giving 55, for 40 + 80; the third call does nothing,
        // leaving 790.
        Engine.Send(s.control, "UpgradeDam");
        Engine.Send(s.control, "UpgradeDam");
        Engine.Send(s.control, "UpgradeDam");
        Assert.Equal(25 + 12 + 18, gun.sniperdamage);
        Assert.Equal(910 - 40 - 80, moneymanager.currentmoney);

        // From 40 health, the first tier sets current health to 150 and the second raises the
        // maximum to 225 and refills to it, for 50 + 100, leaving 640.
        hp.TakeDamage(60);
        Engine.Send(s.control, "UpgradeHealth");
        Assert.Equal(150, hp.currenthealth);
        Engine.Send(s.control, "UpgradeHealth");
        Assert.Equal(225, hp.startinghealth);
        Assert.Equal(225, hp.currenthealth);
        Assert.Equal(790 - 50 - 100, moneymanager.currentmoney);

        // Defense 19 takes all 10 coins, so every upgrade is refused and its stats stay at 25, 1
        // and 100.
        moneymanager.currentmoney = 10;
        var other = Buy("ChangeActiveto19", -5, 0);
        Touch(TouchPhase.Began, ScreenOf(-5, 0).x, ScreenOf(-5, 0).y);
        Engine.Send(s.control, "UpgradeDam");
        Engine.Send(s.control, "UpgradeFireTime");
        Engine.Send(s.control, "UpgradeHealth");
        Assert.Equal(25, other.GetComponent<playergunselect>().sniperdamage);
        Assert.Equal(1f, other.GetComponent<playergunselect>().repeattimer);
        Assert.Equal(100, other.GetComponent<playerhealth>().startinghealth);
        Assert.Equal(0, moneymanager.currentmoney);
    }

    [Fact]
    public void FireTimeUpgradeReschedulesTheGun()
    {
        var pistol = Buy("ChangeActiveto1", 5, 0);
        Touch(TouchPhase.Began, ScreenOf(5, 0).x, ScreenOf(5, 0).y);
        var gun = pistol.GetComponent<playergunselect>();
        // A still enemy 5 units from the pistol takes one 25-damage hit a second, 4 in 4 s; after
        // two fire-time tiers it must take 8 in the next 4 s.
        var prefab = TowerDefenseScene.Enemy(1, 1000);
        prefab.GetComponent<towerenemynew>().navvelhigh = 0; // stands still
        var enemy = Object.Instantiate(prefab, new Vector3(5, 0, 5), Quaternion.identity);
        Engine.Run(2f);
        int before = enemy.GetComponent<health>().currenthealth;
        Engine.Run(4f);
        int slow = before - enemy.GetComponent<health>().currenthealth;
        moneymanager.currentmoney = 1000;
        Engine.Send(s.control, "UpgradeFireTime");
        Engine.Send(s.control, "UpgradeFireTime");
        before = enemy.GetComponent<health>().currenthealth;
        Engine.Run(4f);
        Assert.Equal(4 * 25, slow);
        Assert.Equal(8 * 25, before - enemy.GetComponent<health>().currenthealth);
    }

    [Fact]
    public void TappingAHealthGiveBackGivesLivesBackOnce()
    {
        // One tap must raise lives by healthback, from 20 to 23, and destroy the pickup so it
        // cannot pay out again.
        var pickup = Make("medkit", null, "Player", 8);
        pickup.transform.position = new Vector3(-8, 0, 4);
        pickup.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        pickup.AddComponent<Rigidbody>().mass = 20;
        pickup.AddComponent<healthGiveBack>().healthback = 3;
        Engine.Step();
        var p = ScreenOf(-8, 4);
        Touch(TouchPhase.Began, p.x, p.y);
        Touch(TouchPhase.Stationary, p.x, p.y);
        Assert.Equal(23, s.money.lives);
        Assert.True(pickup == null);
    }

    [Fact]
    public void ButtonFadesGreyWhileMoneyIsBelowItsCost()
    {
        var button = Make("button");
        var image = button.AddComponent<Image>();
        var fade = button.AddComponent<buttonFade>();
        fade.costofTower = 100;
        fade.coin = Make("coin").AddComponent<Image>();
        fade.coinCount = Make("count").AddComponent<Text>();
        // 99 is one coin short of 100, so the button's red drops to 100/255 and the coin's alpha
        // to 150/255; at exactly 100 both return to full.
        moneymanager.currentmoney = 99;
        Engine.Step();
        Assert.Equal("100", fade.coinCount.text);
        Assert.Equal(100f / 255f, image.color.r, 3);
        Assert.Equal(150f / 255f, fade.coin.color.a, 3);
        moneymanager.currentmoney = 100;
        Engine.Step();
        Assert.Equal(1f, image.color.r, 3);
        Assert.Equal(1f, fade.coinCount.color.a, 3);

        // With tut set the button stays full even at 0 money.
        fade.tut = true;
        moneymanager.currentmoney = 0;
        Engine.Step();
        Assert.Equal(1f, image.color.r, 3);
    }
}
