/*
 * Swaps this object's sprite for a random thumbnailTex entry; the integer Range excludes its upper
 * bound, so the index stays within the array.
 */
using UnityEngine;

public class RandomThumb : MonoBehaviour
{
	public Sprite[] thumbnailTex;
	
	private SpriteRenderer thisRenderer;
    
    void Start()
	{
		thisRenderer = gameObject.GetComponent<SpriteRenderer>();
	}

	public void RandomizeThumb()
	{
		thisRenderer.sprite = thumbnailTex[Random.Range(0,thumbnailTex.Length)];
	}
}
