/*
 * Shows a floating damage number: SetText writes the amount, turning it red and 1.5 times larger
 * for criticals, while Update drifts it upward at vel per second and destroys it after timeDestroy
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageScript : MonoBehaviour
{
    // Start is called before the first frame update


    public float vel;
    public float timeDestroy;
    float time;
    Text text;

    void Start()
    {
        
    }

    public void SetText(int dmg, bool isCritic)
    {
        text = GetComponent<Text>();
        text.text = dmg.ToString();
        if (isCritic)
        {
            text.color = new Color(1, 0, 0);
            // Multiplies the current scale, so each critical call compounds the enlargement.
            transform.localScale = transform.localScale * 1.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.up * vel * Time.deltaTime);
        time += Time.deltaTime;

        if(time > timeDestroy)
        {
            Destroy(gameObject);
        }
    }
}
