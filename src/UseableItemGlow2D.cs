using UnityEngine;

public class UseableItemGlow2D : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	public Color normalColor;
	public Color glowColor;

	// Use this for initialization
	void Start () {
		// The starting sprite colour overrides the inspector normalColor.
		normalColor = spriteRenderer.color;
	}

	public void RemoveHighlight () {
		spriteRenderer.color = normalColor;
	}

	public void Highlight () {
		spriteRenderer.color = glowColor;
	}

	// Update is called once per frame
	void Update () {
		RemoveHighlight ();
	}
}
