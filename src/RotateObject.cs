using UnityEngine;

/// <summary>
/// Spins the object about its local up axis at 7 degrees per second, frame-rate independent.
/// </summary>
public class RotateObject : MonoBehaviour
{
	public bool rotate = true;
	// Use this for initialization
	void Start ()
	{
		rotate = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(rotate){
			transform.Rotate(Vector3.up * (7.0f * Time.deltaTime));
		}
	}
}
