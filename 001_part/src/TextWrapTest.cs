/*
 * Measures a TextMesh with TextSize, logs its width, then fits it to 10.
 */
using UnityEngine;

public class TextWrapTest : MonoBehaviour {

	public TextSize ts;
	public TextMesh tm;

	void Start () {
		ts = new TextSize(tm);
		print(ts.width);
		
		ts.FitToWidth(10f);
	}
}
