/*
 * Sets up the enemy for a fight by picking a random monster from the current phase's pool in
 * MapSave and loading its stats, sprite and name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Monster : MonoBehaviour {

	public Character character;
	public Image image;
		
	private AllMonsters allMonsters;
	private MapSave mapSave;
	private Text textName;
	public MonsterStatus curMonsterStatus;
	public int damage;

	private int[] IDMonsters;
	private int rnd;


	private void Awake()
	{
		character = GetComponent<Character>();
		allMonsters = GameObject.FindGameObjectWithTag("AllMonsters").GetComponent<AllMonsters>();
		mapSave = GameObject.FindGameObjectWithTag("MapSave").GetComponent<MapSave>();

		textName = transform.GetChild(0).GetComponent<Text>();
	}

	public void InvokeMonster(int curMap)
	{
		mapSave.SetMonsters(curMap);
		IDMonsters = mapSave.IDMonsters;
		
		// The int overload excludes the upper bound, so every index in the pool can come up, and a
		// one-entry pool always gives 0.
		rnd = Random.Range(0, IDMonsters.Length);

		curMonsterStatus = allMonsters.allMonsters[IDMonsters[rnd]];
		
		character.SetUpAtributes(curMonsterStatus.strength, curMonsterStatus.agility, curMonsterStatus.vitality * 2, curMonsterStatus.damage);

		image.sprite = curMonsterStatus.sprite;
		textName.text = curMonsterStatus.Name;

		character.InitLifeBar(0);
	}
}
