/*
 * Decorates a ground tile on Start: it sets the child background's sorting layer, scatters four or
 * five random detail sprites as new children, and with about even odds adds one accent sprite
 * drawn above them. Positions fall within plus or minus the main camera's orthographic size on
 * both axes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundGenerator : MonoBehaviour
{
	public List<Sprite> sprites;
	public List<Sprite> accentSprites;
	
	public float width = 0;
	public float height = 0;

	public const float pixelScale = 64f;
	
	void Start()
	{
		SpriteRenderer rendererBackground = GetComponentInChildren<SpriteRenderer>();
		rendererBackground.sortingLayerID = 1;
		
		// Integer Random.Range excludes the maximum, so this yields 4 or 5 details.
		int numDetails = Random.Range(4, 6);
		
		height = Camera.main.orthographicSize;
		width =  Camera.main.orthographicSize * 1f;
		
		int i;
		for(i=0; i < numDetails; i++)
		{
			GameObject detail = new GameObject();
			detail.transform.parent = transform;
			
			float x = Random.Range(-width, width);
			float y = Random.Range(-height, height);
			
			detail.transform.localPosition = new Vector3(x, y, 0);
			
			detail.name = "detail" + i;
			SpriteRenderer renderer = detail.AddComponent<SpriteRenderer>();
			renderer.sprite = sprites[Random.Range(0, sprites.Count)];

			// Each detail gets its own order 0, 1, 2 and so on, so later ones draw on top.
			renderer.sortingOrder = i;
			renderer.sortingLayerID = 1;
		}

		if(accentSprites.Count > 0 && Random.value > 0.5f)
		{
			GameObject accent = new GameObject();
			accent.transform.parent = transform;
			
			float x = Random.Range(-width, width);
			float y = Random.Range(-height, height);
			
			accent.transform.localPosition = new Vector3(x, y, 0);
			
			accent.name = "accent";
			SpriteRenderer renderer = accent.AddComponent<SpriteRenderer>();
			renderer.sprite = accentSprites[Random.Range(0, accentSprites.Count)];
			
			// After the loop i equals numDetails, so with five details the accent gets order 6,
			// above every detail.
			renderer.sortingOrder = i+1;
			renderer.sortingLayerID = 1;
		}
	}
}
