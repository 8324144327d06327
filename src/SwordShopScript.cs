/*
 * Runs the sword and shield shop screen with two tabs of rows. Each row in ssi and shieldSI must
 * sit at the index matching its own slot i, because purchases and equips use one id for both the
 * row and PlayerAtributes.swords or shields. Buying raises the slot's level by one and refreshes
 * that row. Equipping unmarks the old row, records the new slot and refreshes the new row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SwordShopScript : MonoBehaviour
{
    public Text textCoins;

    public SwordShopItem[] ssi;
    public ShieldShopItem[] shieldSI;

    public GameObject goOnTutorial;

    public GameObject goAbaSword;
    public GameObject goAbaShield;

    public Image imgSword;
    public Image imgShield;

    private PlayerAtributes playerAtributes;

    private void Awake()
    {
        playerAtributes = PlayerAtributes.Instance;
    }

    private void Start()
    {
        textCoins.text = playerAtributes.coins.ToString();
        SelectAba(0);

        // This screen teaches tutorial step 2; the hint starts at child 0.
        if(playerAtributes.tutorial == 2)
        {
            goOnTutorial.SetActive(true);
            goOnTutorial.transform.GetChild(0).gameObject.SetActive(true);
            goOnTutorial.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void Equip(int id)
    {
        // A sword can be equipped only when the player's level reaches the row's minLevel; shields
        // have no such check. A failed check does nothing.
        if (playerAtributes.level >= ssi[id].curSword.minLevel)
        {
            // Uses the old curSword before it is overwritten, to reset the previously equipped
            // row.
            ssi[playerAtributes.curSword].UnCheckLast();
            playerAtributes.curSword = id;
            ssi[id].UpdateCondititionUse();
            // Equipping a sword completes step 2: the tutorial moves to 3 and the overlay closes.
            if (playerAtributes.tutorial == 2)
            {
                playerAtributes.tutorial = 3;
                goOnTutorial.SetActive(false);
            }
        }
    }

    public void EquipShield(int id)
    {
        shieldSI[playerAtributes.curShield].UnCheckLast();
        playerAtributes.curShield = id;
        shieldSI[id].UpdateCondititionUse();
    }

    public void BuyShield(int id)
    {
        if (playerAtributes.coins >= shieldSI[id].curShield.price)
        {
            playerAtributes.coins = playerAtributes.coins - shieldSI[id].curShield.price;
            // The first purchase takes level 0 to 1 (owned); later purchases raise the level,
            // which raises the row's stats.
            playerAtributes.shields[id] = playerAtributes.shields[id] + 1;
            textCoins.text = playerAtributes.coins.ToString();
            shieldSI[id].UpdateCurShield();
        }
    }

    public void BuySword(int id)
    {
        if (playerAtributes.coins >= ssi[id].curSword.price)
        {
            playerAtributes.coins = playerAtributes.coins - ssi[id].curSword.price;
            playerAtributes.swords[id] = playerAtributes.swords[id] + 1;
            textCoins.text = playerAtributes.coins.ToString();
            ssi[id].UpdateCurSword();
            // During step 2 a purchase moves the hint to child 1, but the step only advances on
            // Equip.
            if (playerAtributes.tutorial == 2)
            {
                goOnTutorial.transform.GetChild(0).gameObject.SetActive(false);
                goOnTutorial.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    public void SelectAba(int aba)
    {
        if(aba == 0)
        {
            // Switches only when the requested tab is hidden; the other tab's icon is dimmed to
            // grey.
            if(!goAbaSword.activeSelf)
            {
                goAbaSword.SetActive(true);
                goAbaShield.SetActive(false);
                imgShield.color = new Color(0.51f, 0.51f, 0.51f);
                imgSword.color = Color.white;
            }
        }
        else if(aba == 1)
        {
            if (!goAbaShield.activeSelf)
            {
                goAbaSword.SetActive(false);
                goAbaShield.SetActive(true);
                imgShield.color = Color.white;
                imgSword.color = new Color(0.51f, 0.51f, 0.51f);
            }
        }
    }

    public void BtnBack()
    {
        // Saves before loading build index 1 so shop changes persist.
        playerAtributes.SaveAtributes();
        SceneManager.LoadScene(1);
    }

}
