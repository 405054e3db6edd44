/*
 * Ends the round on the first contact while Game.over is false, scoring for the player whose
 * fighter did not touch it.
 */
using UnityEngine;


public class Spike : MonoBehaviour {

	Transform myTra;
	Score p1Score;
	Score p2Score;
	
	void Start () {
		myTra = transform;
		p1Score = GameObject.Find("P1Score").GetComponent<Score>();
		p2Score = GameObject.Find("P2Score").GetComponent<Score>();
	}
	
	void OnCollisionEnter (Collision col) {
		if (!Game.over) {
			// A P2 part scores for P1 and the reverse. Contact from anything else scores nothing
			// but still ends the round and plays a random sound from 5 to 7.
			string parName = col.transform.parent ? col.transform.parent.name : "";
			if (parName == "P2") {
				Game.p1WonRound = true;
				Game.p1Score++;
				p1Score.updateScore(true);
			}
			else if (parName == "P1") {
				Game.p1WonRound = false;
				Game.p2Score++;
				p2Score.updateScore(true);
			}
			AudioManager.PlaySoundRandomPitch(Random.Range(5,8),0.1f);
			Game.over = true;
		}
	}
	
	void Update () {
		
	}
}
