/*
 * Data asset for one shield; shop rows also fill a runtime copy with computed values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Shield", menuName = "Shield")]
public class ShieldStatus : ScriptableObject
{
    public Sprite sprite;
    public string Name;
    public int ID;
    public int level;
    public int defense;
    public float dropRate;
    public int price;
}
