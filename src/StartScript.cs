/*
 * Fills the main menu from the shared PlayerAtributes: balances, potion counts, stats, the sprites
 * of the equipped sword and shield, the tutorial hint and a badge of finished tasks. The other
 * methods load scenes by build index or ask the leaderboard to update the score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScript : MonoBehaviour
{
    public GameObject goOnTutorial;

    public Text textTasks;
    public Text textAtributes;
    public Text textCoins;
    public Text textCrystals;
    public Text textQtdPot1;
    public Text textQtdPot2;
    public Text textQtdPot3;

    public Image imgSword;
    public Image imgShield;

    private PlayerAtributes playerAtributes;
    private AllItems allItems;
    private LeaderboardScript leaderboard;

    // Use this for initialization
    void Start ()
    {
        // All lookups happen in Start, so the PlayerAtributes singleton and the objects tagged
        // "Leaderboard" and "AllSwords" must exist by then.
        leaderboard = GameObject.FindGameObjectWithTag("Leaderboard").GetComponent<LeaderboardScript>();
        playerAtributes = PlayerAtributes.Instance;
        allItems = GameObject.FindGameObjectWithTag("AllSwords").GetComponent<AllItems>();

        // curSword and curShield index the catalogue arrays, so they must stay within them.
        imgSword.sprite = allItems.allSwords[playerAtributes.curSword].sprite;
        imgShield.sprite = allItems.allShields[playerAtributes.curShield].sprite;

        textCoins.text = playerAtributes.coins.ToString();
        textCrystals.text = playerAtributes.crystals.ToString();
        textQtdPot1.text = "x" + playerAtributes.qtdPot1.ToString();
        textQtdPot2.text = "x" + playerAtributes.qtdPot2.ToString();
        textQtdPot3.text = "x" + playerAtributes.qtdPot3.ToString();

        // Stats are shown one per line in a single text.
        textAtributes.text = "Level: " + playerAtributes.level +
            "\nStrength: " + playerAtributes.strength +
            "\nVitality: " + playerAtributes.vitality +
            "\nAgility: " + playerAtributes.agility +
            "\nDefense: " + playerAtributes.defense +
            "\nDefense Chance: " + playerAtributes.defenseChance +
            "\nCritical Chance: " + playerAtributes.critcChance +
            "\nCritical Multiply: " + playerAtributes.critcMultiply;

        // Steps 0 to 2 each show only their own hint child; any other step hides the overlay.
        switch(playerAtributes.tutorial)
        {
            case 0:
                goOnTutorial.SetActive(true);
                goOnTutorial.transform.GetChild(0).gameObject.SetActive(true);
                goOnTutorial.transform.GetChild(1).gameObject.SetActive(false);
                goOnTutorial.transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 1:
                goOnTutorial.SetActive(true);
                goOnTutorial.transform.GetChild(0).gameObject.SetActive(false);
                goOnTutorial.transform.GetChild(1).gameObject.SetActive(true);
                goOnTutorial.transform.GetChild(2).gameObject.SetActive(false);
                break;
            case 2:
                goOnTutorial.SetActive(true);
                goOnTutorial.transform.GetChild(0).gameObject.SetActive(false);
                goOnTutorial.transform.GetChild(1).gameObject.SetActive(false);
                goOnTutorial.transform.GetChild(2).gameObject.SetActive(true);
                break;
            default:
                goOnTutorial.SetActive(false);
                break;
        }

        // A task counts as finished at exactly 100, the cap where KillMonster stops; e.g. tasks
        // 100, 40, 100 give a badge of 2.
        int auxQuestNotification = 0;
        for(int i = 0; i < playerAtributes.monsterTasks.Length; i++)
        {
            if(playerAtributes.monsterTasks[i] == 100)
            {
                auxQuestNotification++;
            }
        }
        if(auxQuestNotification != 0)
        {
            textTasks.text = auxQuestNotification.ToString();
        }
        else
        {
            // With no finished task, the badge's parent is hidden instead of showing 0.
            textTasks.transform.parent.gameObject.SetActive(false);
        }
	}

    public void ShowLeaderboard()
    {
        // Only asks LeaderboardScript to update the player's score.
        leaderboard.UpdateMyScore();
    }

    public void Shop()
    {
        // Each navigation method loads a fixed build index: 5 for Shop, 2 for Play, 4 for
        // Inventory, 6 for Info, 7 for Task.
        SceneManager.LoadScene(5);
    }

    public void Play()
    {
        SceneManager.LoadScene(2);
    }

    public void Inventory()
    {
        SceneManager.LoadScene(4);
    }

    public void Info()
    {
        SceneManager.LoadScene(6);
    }

    public void Task()
    {
        SceneManager.LoadScene(7);
    }
}
