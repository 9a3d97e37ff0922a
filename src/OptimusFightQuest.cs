/*
 * Places a quest marker that spawns enemy groups once the player comes near, then completes the
 * current quest when the spawned enemies are gone. Start records the current quest and marks this
 * object red on the map. Update runs about once a second: it waits for the player within 100
 * units, calls SpawnBots, and from then on prunes the tracked list and finishes the quest. On
 * destruction, surviving tracked enemies are removed three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptimusFightQuest : MonoBehaviour
{
	
	#region Variables

	[SerializeField]
	List<EnemyItem> enemies = null;

	[SerializeField] bool ifKillAllFinish = true;
	float _interval = 1;
	bool _waitMainCharacters = true;
	List<Transform> _enems = null;
	Transform _player = null;
	BaseQuest _quest = null;
	bool _init = false;
	float _timeStamp = 0;
	#endregion

	#region MonoBehaviour Functions

	#region Properties

	/// <summary>
	/// Before spawning, returns the total of the configured counts; after spawning, counts only
	/// tracked enemies that have a CharLife with health above 0.01.
	/// </summary>
	public int CountEnemes
	{
		get
		{
			if (_enems != null) {
				int count = 0;
				foreach (Transform tr in _enems) {
					if (tr != null && tr.GetComponent<CharLife> ()) {
						CharLife charLife = tr.GetComponent<CharLife> ();
						if (charLife.currentHealth > 0.01f) {
							count++;
						}
					}
				}
				return count;
			} else {
				int sum = 0;
				foreach (var item in enemies) {
					sum += item.count;
				}
				return sum;
			}
		}
	}

	#endregion

	#region Start

	void Start ()
	{
		// The quest captured here is the one marked completed later in Update.
		_quest = GTAQuestSystem.inst.CurrentQuest;
		if (_player == null && GameObject.FindGameObjectWithTag ("Player") != null) {
			_player = GameObject.FindGameObjectWithTag ("Player").transform;		
		}
		//indicate
		if (GetComponent<IndicateObjOnMap> ()) {
			GetComponent<IndicateObjOnMap> ().Mark.SetColor (Color.red);
		} else {
			gameObject.AddComponent<IndicateObjOnMap> ().Mark.SetColor (Color.red);
		}
	}

	#endregion

	#region Update

	void Update ()
	{
		// Runs the rest at most once per _interval seconds (1 by default).
		if (Time.time < _timeStamp + _interval) {
			return;
		}
		_timeStamp = Time.time;
		if (_player == null && GameObject.FindGameObjectWithTag ("Player") != null) {
			_player = GameObject.FindGameObjectWithTag ("Player").transform;	
			_init = false;
		}
		if (_player != null) {
			if (_waitMainCharacters) {
				// Compares squared distance to 10000, which is 100 units, without a square root; a
				// player 80 units away gives 6400 and triggers the spawn.
				if ((transform.position - _player.position).sqrMagnitude <= 10000) {
					_waitMainCharacters = false;
					SpawnBots ();
					//indicate
					GetComponent<IndicateObjOnMap> ().Mark.SetColor (Color.green);
					// Removing the map marker hides the quest point once its enemies exist.
					GameObject.Destroy (GetComponent<IndicateObjOnMap> ());
				}
				// Returning here means pruning and completion checks begin only on the next tick
				// after spawning.
				return;
			} else {
				// Within 20 units, each tracked enemy with an AICharacter is told to attack this
				// object, and this object's AICharacter is told to attack that enemy.
				if (Vector3.Distance (_player.position, transform.position) < 20) {
					for (int i = 0; i < _enems.Count; i++) {
						if (_enems [i] && _enems [i].GetComponent<AICharacter> ()) {
							_enems [i].GetComponent<AICharacter> ().Attack (transform);
							GetComponent<AICharacter> ().Attack (_enems [i].transform);
						}
					}
				}
			}
		}

		// The list stays null until the player has come close enough to trigger SpawnBots.
		if (_enems == null) {
			return;
		}

		//check enemies
		for (int i = 0; i < _enems.Count; i++) {
			// Destroyed enemies compare equal to null in Unity, so killed and removed bots leave
			// the list here.
			if (_enems [i] == null) {
				_enems.RemoveAt (i);
				continue;
			}
			if (_enems [i].GetComponent<AICharacter> () == null) {
				_enems.RemoveAt (i);
				continue;
			}
		}
		if (!ifKillAllFinish) {
			return;
		}
		// With ifKillAllFinish set, an empty list completes the quest and removes this object,
		// which also triggers OnDestroy.
		if (_enems.Count <= 0) {
			_quest.Completed (true);
			Destroy (gameObject);
		}
	}

	#endregion

	#region OnDestroy

	void OnDestroy ()
	{
		if (_enems != null) {
			for (int i = 0; i < _enems.Count; i++) {
				if (_enems [i] != null) {
					// The three-second delay lets surviving enemies linger briefly before they are
					// removed.
					Destroy (_enems [i].gameObject, 3);
				}
			}		
		}
	}

	#endregion

	#endregion

	#region Private Functions

	void SpawnBots ()
	{		
		// Every spawn builds a fresh list, so tracking covers only this wave.
		_enems = new List<Transform> ();
		int spawned = 0;
		foreach (var item in enemies) {
			int count = item.count;
			// Random entries pick any NPC of the given type; others load the exact NPC named by
			// keyName.
			if (item.isRandom) {
				for (int i = spawned; i < spawned + count; i++) {
					// Each axis is offset by up to 5 units, so bots appear within a 10 by 10
					// square around this object.
					Transform clone = (Transform)Instantiate (NpcAsset.Instance.GetRandomNpc (item.npcType), transform.position + (Vector3.forward * Random.Range (-5f, 5f)) + (Vector3.right * Random.Range (-5f, 5f)), default(Quaternion));
					//arrow
					clone.gameObject.AddComponent <TargetArrowNPC> ().type = JoinArrow.ColorArrow.RED;

					// Each bot walks to its own random point in the same square.
					clone.GetComponent<AICharacter> ().Follow (transform.position + (Vector3.forward * Random.Range (-5f, 5f)) + (Vector3.right * Random.Range (-5f, 5f)));

					//indicate
					if (clone.GetComponent<IndicateObjOnMap> ()) {
						clone.GetComponent<IndicateObjOnMap> ().Mark.SetColor (Color.red);
					} else {
						clone.gameObject.AddComponent<IndicateObjOnMap> ().Mark.SetColor (Color.red);
					}

					_enems.Add (clone);
				}
				// The spawned total only shifts the loop bounds; each entry still spawns exactly
				// its count, and a count of zero or less spawns none.
				spawned += count;
			} else {
				for (int i = spawned; i < spawned + count; i++) {
					Transform clone = (Transform)Instantiate (NpcAsset.Instance.GetExactNpc (item.keyName), transform.position + (Vector3.forward * Random.Range (-5f, 5f)) + (Vector3.right * Random.Range (-5f, 5f)), default(Quaternion));
					//arrow
					clone.gameObject.AddComponent <TargetArrowNPC> ().type = JoinArrow.ColorArrow.RED;

					clone.GetComponent<AICharacter> ().Follow (transform.position + (Vector3.forward * Random.Range (-5f, 5f)) + (Vector3.right * Random.Range (-5f, 5f)));
					//indicate
					if (clone.GetComponent<IndicateObjOnMap> ()) {
						clone.GetComponent<IndicateObjOnMap> ().Mark.SetColor (Color.red);
					} else {
						clone.gameObject.AddComponent<IndicateObjOnMap> ().Mark.SetColor (Color.red);
					}

					_enems.Add (clone);
				}
				spawned += count;
			}
		}

	}

	#endregion
}
