/*
 * Fills the new-item popup. Item raises the player's owned level for a sword or shield id, then
 * shows that item's sprite and its stats at the new level. The SwordStatus or ShieldStatus built
 * here only feeds the text and is never stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetNewItem : MonoBehaviour {
	public Image img;
	public Text textCurItem;
	AllItems allItems;
	PlayerAtributes playerAtributes;

	void Awake() {
		allItems = GameObject.FindGameObjectWithTag("AllSwords").GetComponent<AllItems>();
		playerAtributes = PlayerAtributes.Instance;
	}

	/// <summary>
	/// The level rises before stats are computed, so a first drop shows base stats. From level 2,
	/// damage or defense adds level minus one, the drop rate halves per extra level, and price is
	/// base*2*(level-1). Base damage 5, rate 8 and price 100 at level 3 give 7, 2 and 400.
	/// </summary>
	public void Item(int id, bool isSword) {
		if(isSword) {
			playerAtributes.swords[id]++;
			SwordStatus curSword = new SwordStatus();
			curSword.Name = allItems.allSwords[id].Name;
			curSword.level = playerAtributes.swords[id];
			img.sprite = allItems.allSwords[id].sprite;
			curSword.minLevel = allItems.allSwords[id].minLevel;
			if(playerAtributes.swords[id] <= 1) {
				curSword.damage = allItems.allSwords[id].damage;
				curSword.dropRate = allItems.allSwords[id].dropRate;
				curSword.price = allItems.allSwords[id].price;
			} else {
				curSword.damage = allItems.allSwords[id].damage + (playerAtributes.swords[id]-1);
				curSword.dropRate = (1f/Mathf.Pow(2, playerAtributes.swords[id]-1)) * allItems.allSwords[id].dropRate;
				curSword.price = ((allItems.allSwords[id].price*2) * (playerAtributes.swords[id]-1));
			}
			textCurItem.text = curSword.Name + "\nLevel: " + curSword.level + "\nAttack: 1-" + curSword.damage + "\nMinimum Level: " + curSword.minLevel + "\nDrop Rate: " + curSword.dropRate + "%";
		} else {
			playerAtributes.shields[id]++;
			ShieldStatus curShield = new ShieldStatus();
			curShield.Name = allItems.allShields[id].Name;
			curShield.level = playerAtributes.shields[id];
			img.sprite = allItems.allShields[id].sprite;
			if(playerAtributes.shields[id] <= 1) {
				curShield.defense = allItems.allShields[id].defense;
				curShield.dropRate = allItems.allShields[id].dropRate;
				curShield.price = allItems.allShields[id].price;
			} else {
				curShield.defense = allItems.allShields[id].defense + (playerAtributes.shields[id]-1);
				curShield.dropRate = (1f/Mathf.Pow(2, playerAtributes.shields[id]-1)) * allItems.allShields[id].dropRate;
				curShield.price = ((allItems.allShields[id].price*2) * (playerAtributes.shields[id]-1));
			}
			textCurItem.text = curShield.Name + "\nLevel: " + curShield.level + "\nDefense: " + curShield.defense + "\nDrop Rate: " + curShield.dropRate + "%";
		}
	}
}
