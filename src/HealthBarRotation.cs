using UnityEngine;

/// <summary>
/// Keeps this object facing the main camera, which is looked up once in Start.
/// </summary>
public class HealthBarRotation : MonoBehaviour {

    public Camera MainCamera;
    
	// Use this for initialization
	void Start ()
    {
        MainCamera = Camera.main;
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.LookAt(transform.position + MainCamera.transform.rotation * Vector3.back, MainCamera.transform.rotation * Vector3.down);
    }
}
