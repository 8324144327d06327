/*
 * Builds the task list by instantiating one pref under trInst for each monster and giving its
 * MonsterTask component that monster's index. Back saves the player and loads build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TaskMainScript : MonoBehaviour
{
    public LevelUpScript levelUp;
    public Transform trInst;
    public GameObject pref;
    AllMonsters allMonsters;

    // Use this for initialization
    void Start ()
    {
        allMonsters = GameObject.FindGameObjectWithTag("AllMonsters").GetComponent<AllMonsters>();

        for(int i = 0; i < allMonsters.allMonsters.Length; i++)
        {
            var auxPref = Instantiate(pref, trInst);
            auxPref.GetComponent<MonsterTask>().id = i;
        }
    }

    public void Back()
    {
        PlayerAtributes.Instance.SaveAtributes();
        SceneManager.LoadScene(1);
    }
}
