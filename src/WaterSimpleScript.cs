/*
 * Scrolls the material's main texture offset by offestValue every physics step.
 */
using UnityEngine;

public class WaterSimpleScript : MonoBehaviour {
	private Renderer rend;
	public Vector2 offestValue;
	// Use this for initialization
	void Start () {
		rend = renderer;
	}
	
	void FixedUpdate () {
		rend.material.mainTextureOffset += offestValue;
	}

}
