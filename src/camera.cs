/*
 * Each frame, moves the camera 30% of the way toward the target in x and y, keeping its own z.
 */
using UnityEngine;

public class camera : MonoBehaviour {

	public Transform FocusTarget1 ;
	private Vector3 newPos ;

	void Start () {
	}

	void Update () {
		newPos = FocusTarget1.position;
		newPos.z = transform.position.z;
	
		Vector3 oldPos = transform.position;
		float interpolant = .3f;
		transform.position = (1-interpolant) * oldPos + interpolant * newPos; 
	}



}
