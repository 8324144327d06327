/*
 * Shows a Life value as a filled image and a "cur/total" label, redrawn after every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class BarScript : MonoBehaviour {
	

	public Life life = null;
    private Image img_Bar;
    private Text text_Life;
    /// <summary>
    /// The fill image must be the first child, and the label is the first Text found on this object
    /// or its children.
    /// </summary>
    void Awake() {
        img_Bar    = transform.GetChild(0).GetComponent<Image>();
        text_Life  = GetComponentInChildren<Text>();
    }

    /// <summary>
    /// Each InitLife replaces the Life object, so earlier values are dropped.
    /// </summary>
    public void InitLife(long totalLife, long curLife) {
        life = new Life();
        life.InitLife(totalLife, curLife);
        UpdateSpriteBar();
    }

    public void InitLife(long totalLife, long curLife, long inicio) {
        life = new Life();
        life.InitLife(totalLife, curLife, inicio);
        UpdateSpriteBar();
    }


    void UpdateSpriteBar() {
        text_Life.text = life.curLife.ToString() + "/" + life.totalLife.ToString();
        img_Bar.fillAmount = (life.GetPercent());
    }

    /// <summary>
    /// Returns Life's result unchanged after redrawing; GameControll treats true as death.
    /// </summary>
    public bool TakeDamage(long damage) {
        bool dead = life.TakeDamage(damage);
        UpdateSpriteBar();
        return dead;
    }

    public bool Heal(long heal) {
        bool healMaxed = life.Heal(heal);
        UpdateSpriteBar();
        return healMaxed;
    }
}
