/*
 * Holds the sword and shield tables as a singleton that survives scene loads. Any later duplicate
 * destroys itself.
 */
using UnityEngine;

public class AllItems : MonoBehaviour
{
    public SwordStatus[] allSwords;
    public ShieldStatus[] allShields;
    public static AllItems Instance;

    void Awake() {
        if(Instance == null) {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        } else {
            Destroy(this.gameObject);
        }
    }
}
