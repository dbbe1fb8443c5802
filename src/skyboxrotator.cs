using UnityEngine;

public class skyboxrotator : MonoBehaviour
{

    public float RotateSpeed = 1.0f; //The rotation speed of the skybox
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Rotation comes from total game time, not a sum: at 1.0, _Rotation is 30 after 30
		// seconds.
		RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotateSpeed); //Rotates the skybox by changing _rotation over time
	}
}
