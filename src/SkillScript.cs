/*
 * Shows the skill cooldown held in PlayerAtributes. When cast, the skill grants defense charges
 * equal to the player's level, and UseDef spends them one at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillScript : MonoBehaviour
{
    public GameObject[] gosObjects;
    public Sprite spriteEyeOpen;
    public Sprite spriteEyeClosed;
    public Image imgTimer;
    Image imgSprite;
    PlayerAtributes playerAtributes;
    /// <summary>
    /// Remaining charges; meaningful only while onSkill is true.
    /// </summary>
    public int qtdDef;
    bool onSkill;

    private void Awake()
    {
        playerAtributes = GameObject.FindGameObjectWithTag("PlayerAtributes").GetComponent<PlayerAtributes>();
        // The icon image is the first child's first child.
        imgSprite = transform.GetChild(0).GetChild(0).GetComponent<Image>();
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(playerAtributes.contadorSkill >= 300)
        {
            transform.GetChild(0).GetComponent<Image>().color = Color.white;
            imgTimer.fillAmount = 1;
            imgSprite.sprite = spriteEyeOpen;
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().color = Color.black;
            // Fill is the cooldown fraction: 150 seconds built up gives 0.5.
            imgTimer.fillAmount = playerAtributes.contadorSkill / 300;
            imgSprite.sprite = spriteEyeClosed;
        }
	}

    public void OnSpell()
    {
        // UseSkill restarts the cooldown, so a cast succeeds at most once per 300 seconds.
        if (playerAtributes.UseSkill())
        {
            gosObjects[0].SetActive(true);
            gosObjects[1].SetActive(true);
            gosObjects[2].SetActive(true);
            qtdDef = playerAtributes.level;
            gosObjects[2].GetComponentInChildren<Text>().text = "x" + qtdDef;
            onSkill = true;
        }
    }

    /// <summary>
    /// While the skill is active, spends a charge and returns true; the last charge hides all three
    /// indicators and ends the skill. Otherwise returns false.
    /// </summary>
    public bool UseDef()
    {
        if(onSkill)
        {
            qtdDef--;
            gosObjects[2].GetComponentInChildren<Text>().text = "x" + qtdDef;
            if (qtdDef == 0)
            {
                onSkill = false;
                gosObjects[0].SetActive(false);
                gosObjects[1].SetActive(false);
                gosObjects[2].SetActive(false);
            }
            return true;
        }
        return false;
    }
}
