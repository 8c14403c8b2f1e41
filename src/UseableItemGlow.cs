/*
 * Gives the material an outline shader; Update resets the outline to normalColor every frame, so
 * Highlight must be repeated each frame to keep glowColor showing.
 */
using UnityEngine;

public class UseableItemGlow : MonoBehaviour {

	public Color normalColor;
	public Color glowColor;


	// Use this for initialization
	void Start () {
		renderer.material.shader = Shader.Find ("Custom/GlowOutlineBumped");
	}
	
	public void RemoveHighlight () {
		renderer.material.SetColor ("_OutlineColor",normalColor);
	}

	public void Highlight () {
		renderer.material.SetColor ("_OutlineColor",glowColor);
	}

	void Update () {
		RemoveHighlight ();
	}


}
