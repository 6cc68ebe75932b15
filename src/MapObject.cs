using UnityEngine;

public class MapObject : MonoBehaviour {

	private Transform m_cameraRotate;
	
	// Use this for initialization
	void Start () {
		m_cameraRotate = GameObject.Find ("MapCamera").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the camera rotation every frame so this object always faces the same way as the
		// camera. A "MapCamera" object must exist at Start.
		transform.rotation = m_cameraRotate.rotation;
	}
}
