/*
 * Shows one monster's kill task in a list and pays its reward. monsterTasks[id] is read as
 * progress: 100 shows the reward button, 101 marks the reward claimed, and lower values print as a
 * count out of 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterTask : MonoBehaviour {
	public int id;
	LevelUpScript levelUp;
	PlayerAtributes playerAtributes;
	AllMonsters allMonsters;
	GameObject goGetReward;

	Text textNome;
	Text textTask;
	Image imgMonster;

	/// <summary>
	/// Children are found by position: 0 is the name, 1 the progress, the image sits under 2, 3 is
	/// the claimed marker and 4 the reward button. The LevelUpScript comes from a TaskMainScript
	/// three parents up.
	/// </summary>
	void Start() {
		playerAtributes = PlayerAtributes.Instance;
		allMonsters = GameObject.FindGameObjectWithTag("AllMonsters").GetComponent<AllMonsters>();
		textNome = transform.GetChild(0).GetComponent<Text>();
		textTask = transform.GetChild(1).GetComponent<Text>();
		imgMonster = transform.GetChild(2).GetChild(0).GetComponent<Image>();
		goGetReward = transform.GetChild(4).gameObject;
		levelUp = transform.parent.parent.parent.GetComponent<TaskMainScript>().levelUp;
		Set();
	}

	void Set() {
		textNome.text = allMonsters.allMonsters[id].Name;
		imgMonster.sprite = allMonsters.allMonsters[id].sprite;
		if(playerAtributes.monsterTasks[id] == 101) {
			goGetReward.SetActive(false);
			textTask.text = "(100/100)";
			transform.GetChild(3).gameObject.SetActive(true);
		} else if(playerAtributes.monsterTasks[id] == 100) {
			goGetReward.SetActive(true);
			textTask.text = "(100/100)";
			transform.GetChild(3).gameObject.SetActive(false);
		} else {
			goGetReward.SetActive(false);
			textTask.text = "(" + playerAtributes.monsterTasks[id] + "/100)";
			transform.GetChild(3).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Setting 101 keeps the reward from showing again when Set runs next; OnLevelUp receives 5
	/// here.
	/// </summary>
	public void GetReward() {
		playerAtributes.monsterTasks[id] = 101;
		transform.GetChild(3).gameObject.SetActive(true);
		goGetReward.SetActive(false);
		levelUp.gameObject.SetActive(true);
		levelUp.OnLevelUp(5);
	}
}
