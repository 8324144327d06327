/*
 * Drives one shield row in the shop for slot i. Start builds a fresh ShieldStatus from the
 * AllItems template and the player's level for that slot, fills the texts, then decides which
 * button shows. SwordShopScript reads curShield.price and calls these methods after purchases and
 * equips, so Start must run before any purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldShopItem : MonoBehaviour
{
    public int i;
    public Image image;
    public Text texts;
    public Text textsPrice;
    public GameObject goBack;
    public GameObject goBtnEquip;
    public ShieldStatus curShield;

    private AllItems allItems;
    private PlayerAtributes playerAtributes;

    private void Awake()
    {
        // The item catalogue is found through the "AllSwords" tag, the same one the sword rows
        // use.
        allItems = GameObject.FindGameObjectWithTag("AllSwords").GetComponent<AllItems>();
        playerAtributes = GameObject.FindGameObjectWithTag("PlayerAtributes").GetComponent<PlayerAtributes>();
    }

    private void Start()
    {
        curShield = new ShieldStatus();
        UpdateCurShield();
    }

    public void UpdateCurShield()
    {
        curShield.Name = allItems.allShields[i].Name;
        curShield.level = playerAtributes.shields[i];
        image.sprite = allItems.allShields[i].sprite;
        curShield.price = allItems.allShields[i].price;
        if (playerAtributes.shields[i] != 0)
        {
            // Once the slot is owned (level above 0), the price panel is hidden; nothing here
            // shows it again.
            textsPrice.transform.parent.gameObject.SetActive(false);
        }
        if (playerAtributes.shields[i] <= 1)
        {
            curShield.defense = allItems.allShields[i].defense;
            curShield.dropRate = allItems.allShields[i].dropRate;
        }
        else
        {
            // Each level above 1 adds 5 defense and halves the drop rate: base 10 defense and 8%
            // at level 3 gives 20 and 2%.
            curShield.defense = allItems.allShields[i].defense + ((playerAtributes.shields[i] - 1) * 5);
            curShield.dropRate = (1 / Mathf.Pow(2, playerAtributes.shields[i] - 1)) * allItems.allShields[i].dropRate;
        }
        textsPrice.text = "Buy " + curShield.price.ToString() + " coins";
        texts.text = "" + curShield.Name + "\nLevel: " + curShield.level + "\nDefense: " + curShield.defense +
            "\nDrop Rate: " + curShield.dropRate + "%";
        UpdateCondititionUse();
    }

    public void UpdateCondititionUse()
    {
        // Equipped rows show goBack, unowned rows show neither control, and owned rows offer
        // Equip.
        if(playerAtributes.curShield == i)
        {
            goBack.SetActive(true);
            goBtnEquip.SetActive(false);
        }
        else if(playerAtributes.shields[i] == 0)
        {
            goBack.SetActive(false);
            goBtnEquip.SetActive(false);
        }
        else
        {
            goBack.SetActive(false);
            goBtnEquip.SetActive(true);
        }
    }

    /// <summary>
    /// Called on the previously equipped row when another row is equipped.
    /// </summary>
    public void UnCheckLast()
    {
        goBack.SetActive(false);
        goBtnEquip.SetActive(true);
    }
}
