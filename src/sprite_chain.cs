/*
 * Scrolls a background sprite along its local x by Gspeed per second, where Gspeed is set through
 * the private setSpeedBg message. Depending on its tag, the sprite wraps to a fixed x once it
 * passes a threshold set in Start, or is deactivated for tag bg_0.
 */
using UnityEngine;

public class sprite_chain : MonoBehaviour {
	public Vector3 GupdatePosAt,WupdatePosAt,DupdatePosAt;
	
	public float Gspeed;
	
	void Start () {
		GupdatePosAt = new Vector3(-159,transform.position.y,transform.position.z);
		WupdatePosAt = new Vector3(-160 ,transform.position.y,transform.position.z);
		DupdatePosAt = new Vector3(-512,transform.position.y,transform.position.z);
	}
	
	void setSpeedBg(float speed){
		Gspeed = speed;
	}
	
	void Update () {
		
		// Branches are tested in order, and a sprite with any other tag never wraps and only
		// translates. On a frame when it wraps, the sprite does not move.
		if(transform.position.x <= DupdatePosAt.x && gameObject.tag == "bg_desert"){
			transform.position= new Vector3(510,transform.position.y,transform.position.z);
		}
		
		else if(transform.position.x <= WupdatePosAt.x && gameObject.tag == "bg_w_0"){
			transform.position= new Vector3(475,transform.position.y,transform.position.z);
		}
		
		else if(transform.position.x <= GupdatePosAt.x && gameObject.tag == "bg_ground"){
			transform.position= new Vector3(319,transform.position.y,transform.position.z);
			
		}
		
		
		else if(transform.position.x <= GupdatePosAt.x && gameObject.tag == "bg_0"){
			gameObject.SetActive(false);
			
		}
		
		else{
			transform.Translate(new Vector3(Time.deltaTime * Gspeed , 0,0)); 
		}
		
	}
}
