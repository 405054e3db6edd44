// Stand-in for 2D Toolkit's text mesh: the text shows (is printed) once committed, when it changed.
// Not 2D Toolkit's code: only the members src/ calls.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public string shown = "";

	public void Commit() {
		if (shown != text) Host.print("text " + Host.path(gameObject) + ": " + text);
		shown = text;
	}
}
