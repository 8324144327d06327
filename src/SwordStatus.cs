/*
 * Data asset for one sword, including its price and the level needed to equip it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Sword", menuName = "Sword")]
public class SwordStatus : ScriptableObject
{
    public Sprite sprite;
    public string Name;
    public int ID;
    public int damage;
    public int level;
    public float dropRate;
    public int minLevel;
    public int price;
}
