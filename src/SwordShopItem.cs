/*
 * Drives one sword row in the shop for slot i. It builds a fresh SwordStatus from the AllItems
 * template and the player's level for that slot, then shows its text and the button that fits.
 * SwordShopScript reads curSword.price and minLevel from it, so Start must have run before those
 * calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordShopItem : MonoBehaviour
{
    public int i;
    public Image image;
    public Text texts;
    public Text textsPrice;
    public GameObject goBack;
    public GameObject goBtnEquip;
    public SwordStatus curSword;
    private AllItems allItems;
    private PlayerAtributes playerAtributes;

    private void Awake()
    {
        allItems = GameObject.FindGameObjectWithTag("AllSwords").GetComponent<AllItems>();
        playerAtributes = GameObject.FindGameObjectWithTag("PlayerAtributes").GetComponent<PlayerAtributes>();
    }

    private void Start()
    {
        curSword = new SwordStatus();
        UpdateCurSword();
    }

    public void UpdateCurSword()
    {
        curSword.Name = allItems.allSwords[i].Name;
        curSword.level = playerAtributes.swords[i];
        // minLevel is copied from the template and is the value Equip checks against the player's
        // level.
        curSword.minLevel = allItems.allSwords[i].minLevel;
        image.sprite = allItems.allSwords[i].sprite;
        curSword.price = allItems.allSwords[i].price;
        if (playerAtributes.swords[i] != 0)
        {
            // Owned swords hide the price panel; nothing here shows it again.
            textsPrice.transform.parent.gameObject.SetActive(false);
        }
        if (playerAtributes.swords[i] <= 1)
        {
            curSword.damage = allItems.allSwords[i].damage;
            curSword.dropRate = allItems.allSwords[i].dropRate;
        }
        else
        {
            // Each level above 1 adds 1 damage and halves the drop rate: base 5 damage and 10% at
            // level 4 gives 8 and 1.25%.
            curSword.damage = allItems.allSwords[i].damage + playerAtributes.swords[i] - 1;
            curSword.dropRate = (1 / Mathf.Pow(2, playerAtributes.swords[i] - 1)) * allItems.allSwords[i].dropRate;
        }
        textsPrice.text = "Buy " + curSword.price.ToString() + " coins";
        // Attack is shown as a range from 1 to the computed damage.
        texts.text = "" + curSword.Name + "\nLevel: " + curSword.level + "\nAttack: 1-" + curSword.damage + "\nMinimum Level: " + curSword.minLevel +
            "\nDrop Rate: " + curSword.dropRate + "%";
        UpdateCondititionUse();
    }

    /// <summary>
    /// Equipped shows goBack, not owned hides both controls, and owned shows the Equip button.
    /// </summary>
    public void UpdateCondititionUse()
    {
        if (playerAtributes.curSword == i)
        {
            goBack.SetActive(true);
            goBtnEquip.SetActive(false);
        }
        else if (playerAtributes.swords[i] == 0)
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

    public void UnCheckLast()
    {
        goBack.SetActive(false);
        goBtnEquip.SetActive(true);
    }
}
