using UnityEngine;

public class AICollider : MonoBehaviour {
	Transform t;
    Player pScript;
	
	// Use this for initialization
	void Start () {
		t = transform;
		if(t.name == "P1AICol"){
			pScript = t.parent.parent.FindChild("P1").GetComponent<Player>();
		}else{
			pScript = t.parent.parent.FindChild("P2").GetComponent<Player>();
		}
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Ground")
		{
			pScript.aiCol();
		}
    }
	
	// Update is called once per frame
	void Update () {
		
    }
}
