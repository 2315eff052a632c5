using UnityEngine;

/// <summary>
/// Sits on the "Loading" object of every scene and loads the scene that the buttons and the level
/// select send with setLevel.
/// </summary>
public class loading : MonoBehaviour {

	void setLevel(string level){
		Application.LoadLevel(level);
	}
}
