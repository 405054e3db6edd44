// Stand-in for 2D Toolkit's sprite: a sprite of a placeholder collection (names only, no art).
// A changed sprite is printed by name. Not 2D Toolkit's code: only the members src/ calls.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	// The placeholder collection: the names the scripts and the example's scenes use.
	public static List<string> names = new List<string> { "blank", "scorestarE", "scorestar1", "scorestar2", "scorestar3",
		"buttonred", "buttonredpressed", "buttonblue", "buttonbluepressed", "arm",
		"head", "head2", "head3", "torso", "torso2", "torso3", "leghi", "leghi2", "leghi3", "leglo", "leglo2", "leglo3" };
	int id;
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);

	public int spriteId {
		get => id;
		set { if (id != value) Host.print("sprite " + Host.path(gameObject) + " " + names[value]); id = value; }
	}

	public int GetSpriteIdByName(string name) => names.IndexOf(name);
	public tk2dSpriteDefinition GetCurrentSpriteDef() => new tk2dSpriteDefinition { name = names[id] };
}

public class tk2dSpriteDefinition {
	public string name;
}
