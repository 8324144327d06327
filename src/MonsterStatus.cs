/*
 * An asset holding one monster's sprite, name, stats, rewards and drop indices.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Monster", menuName = "Monster")]
public class MonsterStatus : ScriptableObject
{
	public Sprite sprite;
	public string Name;
	public int ID, EXP, damage, strength, agility, vitality, dropID, dropIDShield, coins;	
}
