/*
 * Only holds a Texture reference that can be assigned in the Inspector.
 */
using UnityEngine;

public class TextureLoader : MonoBehaviour {

	/* ********************************************
	 * Public variables
	 * ******************************************** */
	public Texture texture;
	
}
