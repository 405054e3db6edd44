/*
 * Drives a title-logo figure whose left and right legs snap between two hinge poses. Start builds
 * rest and pressed limit pairs, and jump swaps them onto one side. Update calls doAI every frame
 * for random presses and releases; LogoCol also presses on touching the border. Reaching
 * "LogoBorderDown" triggers CreateLogo.respawn.
 */
using UnityEngine;

public class Logo : MonoBehaviour {

	private HingeJoint legHi1;
	private HingeJoint legLo1;
	private HingeJoint legHi2;
	private HingeJoint legLo2;
	
	private JointLimits legHiMin;
	private JointLimits legHiMax;
	private JointLimits legLoMin;
	private JointLimits legLoMax;
	
	// Use this for initialization
	void Start () {
		legHi1 = transform.FindChild("Left").FindChild("LegHi").GetComponent<HingeJoint>();
		legLo1 = transform.FindChild("Left").FindChild("LegLo").GetComponent<HingeJoint>();
		legHi2 = transform.FindChild("Right").FindChild("LegHi").GetComponent<HingeJoint>();
		legLo2 = transform.FindChild("Right").FindChild("LegLo").GetComponent<HingeJoint>();
		
		// Each pair's min and max are only 0.00005 apart, so a limit pins the hinge near one
		// angle. For example, the upper leg rests at 20° and is pressed at -45°.
		float delta = 0.00005f;
		
		legHiMin = legHi1.limits;
		legHiMin.min = 20;
		legHiMin.max = legHiMin.min + delta;
		legHiMin.minBounce = 0;
		legHiMin.maxBounce = 0.1f;
		
		legHiMax = legHi1.limits;
		legHiMax.min = -45;
		legHiMax.max = legHiMax.min + delta;
		legHiMax.minBounce = 0;
		legHiMax.maxBounce = 0.1f;
		
		
		legLoMin = legLo1.limits;
		legLoMin.min = -80;
		legLoMin.max = legLoMin.min + delta;
		legLoMin.minBounce = 0;
		legLoMin.maxBounce = 0.1f;
		
		legLoMax = legLo1.limits;
		legLoMax.min = 50;
		legLoMax.max = legLoMax.min + delta;
		legLoMax.minBounce = 0;
		legLoMax.maxBounce = 0.1f;
	}
	
	/// <summary>
	/// Pressed applies the Max pairs and released applies the Min pairs, on the left or right leg
	/// only.
	/// </summary>
	public void jump(bool pressed, bool left)
	{
		if (pressed) {
			if (left) {
				legHi1.limits = legHiMax;
				legLo1.limits = legLoMax;
				
			}else{
				legHi2.limits = legHiMax;
				legLo2.limits = legLoMax;
			}
		}else{
			if (left) {
				legHi1.limits = legHiMin;
				legLo1.limits = legLoMin;
				
			}else{
				legHi2.limits = legHiMin;
				legLo2.limits = legLoMin;
			}
		}
	}
	
	private void doAI () {
		// Each check fires independently with a 3% chance per frame. If a press and a release on
		// the same side both fire, the release comes second and wins.
		if (Random.value > 0.97f) {jump(true, true);}
		if (Random.value > 0.97f) {jump(false, true);}
		if (Random.value > 0.97f) {jump(true, false);}
		if (Random.value > 0.97f) {jump(false, false);}
	}
	
	void OnTriggerEnter(Collider col) {
		doTrigger(col);
	}
	
	void OnTriggerStay(Collider col) {
		doTrigger(col);
	}
	
	void doTrigger (Collider col) {
		// Stay also reaches here, so respawn can be called on every physics step while the logo
		// overlaps the border.
		if (col.transform.name == "LogoBorderDown") {
			CreateLogo.respawn();
		}
	}
	
	// Update is called once per frame
	void Update () {
		doAI();
	}
}
