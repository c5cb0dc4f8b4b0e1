using System.Collections.Generic;
using UnityEngine;

public class Stats : MonoBehaviour {
	bool isPlayer;
    public float HP;

	public float Max_HP;
	public float Damage = 5f;
	public bool isChopperBot;
	public Stats RealStats;
	public bool isDead;

	Transform tr;

	public bool HitMe;
	// Use this for initialization
	void Start () {
		HP = Max_HP;
		if (GameManager.instance.Player == gameObject) {
			isPlayer = true;
		}
		tr = transform;
	}


	/// <summary>
	/// Chopper bot parts forward damage to RealStats so several colliders share one HP pool.
	/// </summary>
	public void ChangeHP(float amount){

		if (isChopperBot) {
			RealStats.ChangeHP (amount);
		} else {
			// Amount is scaled by a random 0.8 to 1.2, so a hit of -50 removes 40 to 60 HP.
			HP = HP + amount * Random.Range (0.8f, 1.2f);

			// Death triggers only below zero, once; exactly 0 HP still counts as alive here.
			if (HP < 0 && !isDead) {
				Die ();
			}
		}
	}

	//also changes visuals and while player is dead
	void Die(){
		if (!isPlayer) {

			//Removing me from Corovan
			ArmyMissionsGenerator.instance.CorovanVehicles.Remove (transform);
			// Indexes must be rebuilt after removal, otherwise followers keep pointing at the
			// wrong predecessor.
			ArmyMissionsGenerator.instance.UpdateCorovanIndexes ();
			//
			isDead = true;
			if (GetComponent<ArmyBot> ().botType == ArmyBot.BotType.Helicopter) {
				GetComponent<UnityEngine.AI.NavMeshAgent> ().enabled = false;
			} else {
				GetComponent<ArmyBot> ().enabled = false;
				UnityEngine.AI.NavMeshAgent agen = GetComponent<UnityEngine.AI.NavMeshAgent> ();
				agen.avoidancePriority = 50;
				agen.speed = 0; agen.angularSpeed = 0;	//ArmyBot stops choosing desired destination,
				//and will stay on his place, waiting to solve obstacle problem
			}
			MenuManagerCity.instance.RewardForMission += 50;
		} else {
			MenuManagerCity.instance.Die ();
		}
	}

	void Update(){
		// Debug switch: drains 50 HP every frame while set.
		if (HitMe) {
			ChangeHP (-50);
		}
	}
}
