/*
 * Scrolls a path piece along its local x by moveSpeed per second, and recycles it once its x
 * reaches a per-tag threshold. Start fixes that threshold using the piece's starting y and z. Tags
 * path_g, path_w and path_d each use their own threshold and their own random method, which swaps
 * positions with one of the reposeAt transforms; any other tag only scrolls. Recycling waits for x
 * to drop to the threshold, so only a negative moveSpeed brings it about.
 */
using UnityEngine;

public class path_chain : MonoBehaviour {
	public Vector3 GupdatePathAt;
	public Vector3 WupdatePathAt;
	public Vector3 DupdatePathAt;

	public float moveSpeed;
	public Transform[] reposeAt;

	void Start () {
		if(gameObject.tag == "path_w"){
			WupdatePathAt = new Vector3(-150,transform.position.y,transform.position.z);
		}
		else if(gameObject.tag == "path_g"){
			GupdatePathAt = new Vector3(-133,transform.position.y,transform.position.z);
		}

		else if(gameObject.tag == "path_d"){
			DupdatePathAt = new Vector3(-120,transform.position.y,transform.position.z);
		}

	}

	/// <summary>
	/// Private, so it is reached only by name, for example through SendMessage, to change the
	/// scroll speed.
	/// </summary>
	void setSpeedPath(float sp){
		moveSpeed = sp;
	}

	void Update () {

		if(gameObject.tag == "path_g"){
			
			if(transform.position.x <= GupdatePathAt.x){
				GrandomPaths();
				// Reactivates this object and its children after each recycle.
				gameObject.SetActiveRecursively(true);
			}
			else{
				transform.Translate(new Vector3(Time.deltaTime * moveSpeed , 0,0)); 
			}
			return;
		}

		if(gameObject.tag == "path_w"){
			
			if(transform.position.x <= WupdatePathAt.x){
				WrandomPaths();
				gameObject.SetActiveRecursively(true);
			}
			else{
				transform.Translate(new Vector3(Time.deltaTime * moveSpeed , 0,0)); 
			}
			return;
		}


		if(gameObject.tag == "path_d"){
		
			if(transform.position.x <= DupdatePathAt.x){
				DrandomPaths();
				gameObject.SetActiveRecursively(true);
			}
			else{
				transform.Translate(new Vector3(Time.deltaTime * moveSpeed , 0,0)); 
			}
			return;
		}

		transform.Translate(new Vector3(Time.deltaTime * moveSpeed , 0,0)); 
	}

	// desert level
	void DrandomPaths(){
		
		// The int Range upper bound is exclusive, so any reposeAt entry can be chosen.
		int path = Random.Range(0,reposeAt.Length);
		Vector3 pos = reposeAt[path].position;
      
       
		if((pos.x >= -50f && pos.x <= 150f)){
			transform.position = new Vector3(1038,reposeAt[path].position.y,reposeAt[path].position.z);
		}
		else{
			transform.position = pos;
			reposeAt[path].position = new Vector3(1038,reposeAt[path].position.y,reposeAt[path].position.z);
		}
	}

	// water level
	void WrandomPaths(){
		
		int path = Random.Range(0,reposeAt.Length);
		Vector3 pos = reposeAt[path].position;
		
		if((pos.x >= -20f && pos.x <= 150f)){
			transform.position = new Vector3(600,reposeAt[path].position.y,reposeAt[path].position.z);
		}
		else{
			transform.position = pos;
			reposeAt[path].position = new Vector3(600,reposeAt[path].position.y,reposeAt[path].position.z);
		}
	}

	// community center level
	void GrandomPaths(){
		
		int path = Random.Range(0,reposeAt.Length);
		Vector3 pos = reposeAt[path].position;
		
		// If the picked transform lies inside the x window, this piece jumps to x 853 at that
		// transform's y and z. Otherwise the two trade places: a transform at x 300 gives this
		// piece x 300 and is itself sent to x 853.
		if((pos.x >= -50f && pos.x <= 250f)){
			transform.position = new Vector3(853,reposeAt[path].position.y,reposeAt[path].position.z);
		}
		else{
			transform.position = pos;
			reposeAt[path].position = new Vector3(853,reposeAt[path].position.y,reposeAt[path].position.z);
		}
	}
}
