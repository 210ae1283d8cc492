/*
 * Moves the texture group to z = -iLayer at start, keeping x and y; iLayer 3 gives -3.
 */
using UnityEngine;

public class TextureLayer : MonoBehaviour {
	
	//--------------------------------------
	public float iLayer;
	public Transform trTextureGroup;
	public Renderer reTexture;
	
	void Start () 
	{
		trTextureGroup.position = new Vector3(
			trTextureGroup.position.x,
			trTextureGroup.position.y,
			-iLayer
		);
	}
}
