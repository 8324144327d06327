/*
 * Keeps the monster table alive across scene loads, and any later duplicate destroys itself.
 */
using UnityEngine;

public class AllMonsters : MonoBehaviour {
  public MonsterStatus[] allMonsters;
  public static AllMonsters Instance;

  void Awake() {
    if(Instance == null) {
      Instance = this;
      DontDestroyOnLoad(this.gameObject);
    } else {
      Destroy(this.gameObject);
    }
  }
}
