/*
 * Shows one player's score: P1's on the object named P1Score and P2's on any other. Spike calls
 * updateScore when a round ends. The text is set at once, but the Commit that displays it may wait
 * 0.1 s so it lands with the bounce animation.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour {
	
	tk2dTextMesh textMesh;
	tk2dTextMesh textMeshAlt;
	Transform myTra;
	string myName;

	void Start () {
		myTra = transform;
		myName = myTra.name;
		textMesh = transform.FindChild("Score").GetComponent<tk2dTextMesh>();
		if (myName == "P1Score") {
			textMeshAlt = transform.FindChild("ScoreAlt").GetComponent<tk2dTextMesh>();
		}
	}
	
	/// <summary>
	/// In single player, P1's score goes into the ScoreAlt mesh, which Start looks up only for
	/// P1Score.
	/// </summary>
	public void updateScore (bool withAnimation) {
		if (myName == "P1Score") {
			if (Game.isSinglePlayer) {
				textMeshAlt.text = "" + Game.p1Score;
			}
			else {
				textMesh.text = "" + Game.p1Score;
			}
		} else {
			textMesh.text = "" + Game.p2Score;
		}
		if (withAnimation) {
			StartCoroutine( doAnimation () );
		}
		else {
			if (myName == "P1Score" && Game.isSinglePlayer) {
				textMeshAlt.Commit();
			}
			else {
				textMesh.Commit();
			}
		}
	}
	
	/// <summary>
	/// Text set before the wait appears only at Commit, so the new number shows together with the
	/// animation.
	/// </summary>
	private IEnumerator doAnimation () {
		float waitTime = 0.1f;
		yield return new WaitForSeconds(waitTime);
		myTra.animation.Play();
		
		if (myName == "P1Score" && Game.isSinglePlayer) {
			textMeshAlt.Commit();
		}
		else {
			textMesh.Commit();
		}
	}
	
	void Update () {

	}
}
