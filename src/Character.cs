/*
 * Drives one combatant: paused from Awake until UsePause(false), then each frame it heals its
 * child life bar and, on an agility-based timer, reports a random hit to GameControll, as
 * MonsterHit if tagged Monster, otherwise PlayerHit.
 */
using UnityEngine;
 
public class Character : MonoBehaviour {
	public GameControll gameControll;
	public int damage;
	private BarScript barScript;
	private int strength;
	private int vitalidade;
	private bool isPaused = false;
	private float strLifeHeal = 0;
	private float atkSpeed = 0;
	private float contadorAtkSpeed = 0;
	int aux;
	void Awake() {
		barScript = GetComponentInChildren<BarScript>();
        isPaused = true;
	}
 
	// Update is called once per frame
	void Update() {
		if (isPaused == true) {
			return;
		}
		strLifeHeal = strLifeHeal + Time.deltaTime;
		if (strLifeHeal > 0.1f) {
			strLifeHeal = 0;
			// Integer division: strength below 250 heals nothing; 500 heals 2 per tick.
			barScript.Heal(strength/250);
		}
		contadorAtkSpeed = contadorAtkSpeed + Time.deltaTime;
		if(contadorAtkSpeed >= atkSpeed) {
			contadorAtkSpeed = 0;
			if(this.gameObject.tag == "Monster") {
				// Integer Random.Range excludes the max, so damage 10 gives 5 to 10, raised to at
				// least 1.
				aux = Random.Range(damage/2,damage+1);
				if(aux == 0) {
					aux = 1;
				}
				gameControll.MonsterHit(aux);
			} else {
				aux = Random.Range(damage/2,damage);
				gameControll.PlayerHit(aux);
			}
		}
	}
 
	public void UsePause(bool isPaused) {
		this.isPaused = isPaused;
	}

	public void InitLifeBar(long curLife,long level) {
		// Max life is (vitalidade+level)*15, e.g. 10 and 5 give 225.
		barScript.InitLife((vitalidade+level)*15,curLife);
	}

	public void InitLifeBar(long level) {
		barScript.InitLife((vitalidade+level)*15,(vitalidade+level)*15);
	}

	public void SetUpAtributes(int strength,int agilidade,int vitalidade,int damage) {
		contadorAtkSpeed = 0;
		this.strength = strength;
		this.vitalidade = vitalidade;
		this.damage = damage;
		// Seconds between hits; agilidade 50 gives 0.85.
		atkSpeed = 1.5f-agilidade*0.013f;
	}
}
