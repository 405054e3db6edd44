/*
 * Sprays dust particles when a leg hits something other than "Ice1", unless the game runs in
 * low-end mode.
 */
using UnityEngine;

public class Leg : MonoBehaviour {

	private Transform myTra;
	private string myParName;
	
	private float thumpDelay;
	private static float thumpDelayMax = 1f;
	private ParticleSystem particle1;
	private ParticleSystem particle2;
	
	// Use this for initialization
	void Start () {
	
		myTra = transform;
		myParName = myTra.parent.name;
		
		particle1 = myTra.FindChild("Particles").FindChild("Particle1").GetComponent<ParticleSystem>();
		particle2 = myTra.FindChild("Particles").FindChild("Particle2").GetComponent<ParticleSystem>();
	}
	
	void OnCollisionEnter(Collision col) {
		
		string pName = col.transform.name;

		// Two bursts are emitted. Each burst shares one random rotation and lifetime between both
		// systems, and the second system is drawn larger (+0.3 in the first burst, +0.25 in the
		// second).
		if (pName != "Ice1" && !Game.isLowend) {
			
			float tempRot = Random.Range(0, 360);
			float tempSiz = Random.Range(0.6f, 1f);
			
			float templife = Random.Range(1f, 1.3f);
			
			particle1.startRotation = tempRot;
			particle1.startSize = tempSiz;
			particle1.startLifetime = templife;
			
			particle2.startRotation = tempRot;
			particle2.startSize = tempSiz + 0.3f;
			particle2.startLifetime = templife;
			
			particle1.Emit(1);
			particle2.Emit(1);
			
			tempRot = Random.Range(0, 360);
			tempSiz = Random.Range(0.7f, 1f);
			templife = Random.Range(1f, 1.3f);
			
			particle1.startRotation = tempRot;
			particle1.startSize = tempSiz;
			particle1.startLifetime = templife;
			
			particle2.startRotation = tempRot;
			particle2.startSize = tempSiz + 0.25f;
			particle2.startLifetime = templife;
			
			particle1.Emit(1);
			particle2.Emit(1);
			
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down by real seconds while positive and may finish slightly below zero.
		if (thumpDelay > 0) {
			thumpDelay -= 1*Time.deltaTime;
		}
	}
}
