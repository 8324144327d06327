/*
 * Runs the item shop screen. It spends the shared PlayerAtributes coins and crystals on potions,
 * attribute level-ups and coin bundles, and forwards real-money crystal purchases to IAPManager.
 * Each purchase checks the balance, subtracts, updates the matching counter and refreshes its
 * label; an unaffordable or unknown type does nothing. The tutorial overlay appears at step 0 and
 * advances when the first ten-pack of the first potion is bought.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopScript : MonoBehaviour
{
    /// <summary>
    /// Overlay whose first two children are the step-0 and step-1 hints.
    /// </summary>
    public GameObject goOnTutorial;

    /// <summary>
    /// Three labels, indexed like potion types 0 to 2.
    /// </summary>
    public Text[] textsQtd;
    /// <summary>
    /// Single-potion prices by type; ten-packs cost exactly ten times these.
    /// </summary>
    public int[] potPrice;

    /// <summary>
    /// Prices for the 1, 10 and 100 level-up packs, indexed by the purchase type.
    /// </summary>
    public int[] AtribCoinPrice;
    public int[] AtribCrystalPrice;

    public Text textCoins;
    public Text textCrystals;

    public LevelUpScript levelUpScript;

    private PlayerAtributes playerAtributes;

	private void Awake()
	{
        // Taken from the singleton, so the persistent PlayerAtributes must already have run its
        // Awake.
        playerAtributes = PlayerAtributes.Instance;
    }

	// Use this for initialization
	void Start ()
    {
        SetTextCoins();
        // Potion counts are shown with an x prefix, e.g. x3.
        textsQtd[0].text = "x" + playerAtributes.qtdPot1.ToString();
        textsQtd[1].text = "x" + playerAtributes.qtdPot2.ToString();
        textsQtd[2].text = "x" + playerAtributes.qtdPot3.ToString();
        // Tutorial step 0 shows the first hint child and hides the second.
        if (playerAtributes.tutorial == 0)
        {
            goOnTutorial.SetActive(true);
            goOnTutorial.transform.GetChild(0).gameObject.SetActive(true);
            goOnTutorial.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void SetTextCoins()
    {
        textCoins.text = playerAtributes.coins.ToString();
        textCrystals.text = playerAtributes.crystals.ToString();
    }

    /// <summary>
    /// Types 0, 1 and 2 buy 1, 10 and 100 level-ups for the AtribCrystalPrice of the same index.
    /// The level-up panel is activated first, then told how many levels to grant.
    /// </summary>
    public void BuyAtributesCrystals(int type)
    {
        switch(type)
        {
            case 0:
                if(playerAtributes.crystals >= AtribCrystalPrice[0])
                {
                    playerAtributes.crystals -= AtribCrystalPrice[0];
                    // Only the crystal label is refreshed here; coins are untouched.
                    textCrystals.text = playerAtributes.crystals.ToString();
                    levelUpScript.gameObject.SetActive(true);
                    levelUpScript.OnLevelUp(1);
                }
                break;
            case 1:
                if (playerAtributes.crystals >= AtribCrystalPrice[1])
                {
                    playerAtributes.crystals -= AtribCrystalPrice[1];
                    textCrystals.text = playerAtributes.crystals.ToString();
                    levelUpScript.gameObject.SetActive(true);
                    levelUpScript.OnLevelUp(10);
                }
                break;
            case 2:
                if (playerAtributes.crystals >= AtribCrystalPrice[2])
                {
                    playerAtributes.crystals -= AtribCrystalPrice[2];
                    textCrystals.text = playerAtributes.crystals.ToString();
                    levelUpScript.gameObject.SetActive(true);
                    levelUpScript.OnLevelUp(100);
                }
                break;
        }
    }
    /// <summary>
    /// Same packs as BuyAtributesCrystals, priced in coins from AtribCoinPrice.
    /// </summary>
    public void BuyAtributesCoins(int type)
    {
        switch (type)
        {
            case 0:
                if (playerAtributes.coins >= AtribCoinPrice[0])
                {
                    playerAtributes.coins -= AtribCoinPrice[0];
                    textCoins.text = playerAtributes.coins.ToString();
                    levelUpScript.gameObject.SetActive(true);
                    levelUpScript.OnLevelUp(1);
                }
                break;
            case 1:
                if (playerAtributes.coins >= AtribCoinPrice[1])
                {
                    playerAtributes.coins -= AtribCoinPrice[1];
                    textCoins.text = playerAtributes.coins.ToString();
                    levelUpScript.gameObject.SetActive(true);
                    levelUpScript.OnLevelUp(10);
                }
                break;
            case 2:
                if (playerAtributes.coins >= AtribCoinPrice[2])
                {
                    playerAtributes.coins -= AtribCoinPrice[2];
                    textCoins.text = playerAtributes.coins.ToString();
                    levelUpScript.gameObject.SetActive(true);
                    levelUpScript.OnLevelUp(100);
                }
                break;
        }
    }

    /// <summary>
    /// Types 0 to 2 buy one potion of that kind; types 3 to 5 buy ten of kinds 0 to 2 at ten times
    /// the unit price, with no discount.
    /// </summary>
    public void BuyPotion(int type)
    {
        switch(type)
        {
            case 0:
                if(playerAtributes.coins >= potPrice[0])
                {
                    // The check uses >=, so spending down to exactly 0 is allowed.
                    playerAtributes.coins = playerAtributes.coins - potPrice[0];
                    playerAtributes.qtdPot1++;
                    textCoins.text = playerAtributes.coins.ToString();
                    textsQtd[0].text = "x" + playerAtributes.qtdPot1.ToString();
                }
                break;
            case 1:
                if (playerAtributes.coins >= potPrice[1])
                {
                    playerAtributes.coins = playerAtributes.coins - potPrice[1];
                    playerAtributes.qtdPot2++;
                    textCoins.text = playerAtributes.coins.ToString();
                    textsQtd[1].text = "x" + playerAtributes.qtdPot2.ToString();
                }
                break;
            case 2:
                if (playerAtributes.coins >= potPrice[2])
                {
                    playerAtributes.coins = playerAtributes.coins - potPrice[2];
                    playerAtributes.qtdPot3++;
                    textCoins.text = playerAtributes.coins.ToString();
                    textsQtd[2].text = "x" + playerAtributes.qtdPot3.ToString();
                }
                break;
            case 3:
                // With potPrice[0] at 20, this pack needs 200 coins and adds 10 potions.
                if (playerAtributes.coins >= potPrice[0] * 10)
                {
                    playerAtributes.coins = playerAtributes.coins - (potPrice[0] * 10);
                    playerAtributes.qtdPot1 = playerAtributes.qtdPot1 + 10;
                    textCoins.text = playerAtributes.coins.ToString();
                    textsQtd[0].text = "x" + playerAtributes.qtdPot1.ToString();
                    // Buying this pack is the tutorial's step 0 goal: it moves to step 1 and swaps
                    // the hint to the second child.
                    if(playerAtributes.tutorial == 0)
                    {
                        playerAtributes.tutorial = 1;
                        goOnTutorial.transform.GetChild(0).gameObject.SetActive(false);
                        goOnTutorial.transform.GetChild(1).gameObject.SetActive(true);
                    }
                }
                break;
            case 4:
                if (playerAtributes.coins >= potPrice[1] * 10)
                {
                    playerAtributes.coins = playerAtributes.coins - (potPrice[1] * 10);
                    playerAtributes.qtdPot2 = playerAtributes.qtdPot2 + 10;
                    textCoins.text = playerAtributes.coins.ToString();
                    textsQtd[1].text = "x" + playerAtributes.qtdPot2.ToString();
                }
                break;
            case 5:
                if (playerAtributes.coins >= potPrice[2] * 10)
                {
                    playerAtributes.coins = playerAtributes.coins - (potPrice[2] * 10);
                    playerAtributes.qtdPot3 = playerAtributes.qtdPot3 + 10;
                    textCoins.text = playerAtributes.coins.ToString();
                    textsQtd[2].text = "x" + playerAtributes.qtdPot3.ToString();
                }
                break;
        }
    }

    /// <summary>
    /// Converts crystals to coins at a fixed 1000 coins per crystal: 1, 10 or 100 crystals for
    /// types 0 to 2.
    /// </summary>
    public void BuyCoins(int type)
    {
        switch(type)
        {
            case 0:
                if(playerAtributes.crystals >= 1)
                {
                    playerAtributes.crystals--;
                    playerAtributes.coins = playerAtributes.coins + 1000;
                    // Refreshes both balances, since both changed.
                    SetTextCoins();
                }
                break;
            case 1:
                if (playerAtributes.crystals >= 10)
                {
                    playerAtributes.crystals = playerAtributes.crystals - 10;
                    playerAtributes.coins = playerAtributes.coins + 10000;
                    SetTextCoins();
                }
                break;
            case 2:
                if (playerAtributes.crystals >= 100)
                {
                    playerAtributes.crystals = playerAtributes.crystals - 100;
                    playerAtributes.coins = playerAtributes.coins + 100000;
                    SetTextCoins();
                }
                break;
        }
    }

    /// <summary>
    /// Starts a store purchase of 10, 50 or 100 crystals through the IAPManager singleton; this
    /// method changes no balance itself.
    /// </summary>
    public void BuyCrystal(int type)
    {
        switch(type)
        {
            case 0:
                IAPManager.Instance.BuyProduct10Crystals();
                break;
            case 1:
                IAPManager.Instance.BuyProduct50Crystals();
                break;
            case 2:
                IAPManager.Instance.BuyProduct100Crystals();
                break;
        }
    }

    public void Back()
    {
        // Returns to build index 1.
        SceneManager.LoadScene(1);
    }
}
