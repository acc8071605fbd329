using UnityEngine;

public class CameraFlow : MonoBehaviour
{
	// Reference to the transform of the character, the camera will follow him
	public Transform character;
	// Time the camera takes to adjust to the new position following the character
	public float smoothTime = 0.01f;
	
	// Main camera game object
	private Camera mainCamera;
	public float cameraposition_y=-1.25f;
	public float cameraposition_z=-6.8f;
	// Internal variable used to smooth out the sarmera movement
	private Vector3 cameraVelocity = Vector3.zero;


	void Awake()
	{
		mainCamera = Camera.main;
	}
	void Update()
	{	
		// If the character isn't null, update the camera to match the character's x position with the smooth time
		if (character != null)
		{
			transform.position = Vector3.SmoothDamp(transform.position, 
			                                        character.position + new Vector3(0.0f, cameraposition_y, cameraposition_z), 
			                                        ref cameraVelocity, smoothTime);
		}
	}
}
