/*
 * Keeps a texture's aspect ratio, so a 200 by 100 image at width 50 gets height 25.
 */
using UnityEngine;

[System.Serializable]
public class MyTools : MonoBehaviour
{
	public static float getImageHeightByWidth(Texture2D image, float width){ 
		return width / image.width * image.height;
	}
}
