using UnityEngine;

public class AllMonsters : MonoBehaviour {
  public MonsterStatus[] allMonsters;

  void Awake() {
    DontDestroyOnLoad(this.gameObject);
  }
}
