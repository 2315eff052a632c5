using UnityEngine;
using System.Collections;

/// <summary>
/// Player runner: handles jumps, death by falling or hazards, pickups, and level physics by tag.
/// </summary>
public class player : MonoBehaviour {
	
	public bool isGrounded = true;
	public Animator Current_anim;
	public RuntimeAnimatorController jump,run,die,idle;
	public float jumpPower;
	int count ;
	public GameObject leafs;
	public AudioClip[] sounds;
	public float xLimit,yLimit;
	public bool isDead;
	
	// Use this for initialization
	void Start () {
		isDead = false;
		Current_anim = GetComponent("Animator") as Animator;
		 
		// this block configurates while levels different levels coming
		if(gameObject.tag == "OnGround"){
			yLimit = -40f;
			xLimit = -65f;
			// Each level gets its own fall limits and gravity; an unknown tag keeps the inspector
			// values.
			gameObject.rigidbody2D.gravityScale = 20;
			return;
		}

		else if(gameObject.tag == "OnWater"){
			yLimit = -150f;
			xLimit = -51f;
			gameObject.rigidbody2D.gravityScale = 15;
			return;
		}

		else if(gameObject.tag == "OnDesert"){
			yLimit = -145f;
			xLimit = -55f;

			gameObject.rigidbody2D.gravityScale = 20;
			return;
		}
	}
	
	// whether game paused then gamer is die
	void OnPause(bool b){
		// isDead doubles as the pause flag, which blocks jump input and the death check while
		// paused.
		isDead = b;
		if(Current_anim.runtimeAnimatorController == run || Current_anim.runtimeAnimatorController == jump){
			Time.timeScale = 0;
			Current_anim.runtimeAnimatorController = idle;
		}
		else{
			Time.timeScale = 1;
			Current_anim.runtimeAnimatorController = run;
		}
	}
	
	// absoulately in game any sounds are play when the sound settngs is off
	void pickSound(AudioClip ps){
		// Sound plays only when sounds is not 1, so the setting value 1 means muted here.
		if(PlayerPrefs.GetInt("sounds") == 1){
			return;
		}
		audio.PlayOneShot(ps);
		
	}
	
	void Update () {
		
		// Touches in the top quarter of the screen are left for buttons and never cause a jump.
		float buttonAreaBottom = Screen.height * 0.75f; 
		
		Debug.Log(Time.timeScale);
		
		// whether scene is level_1
		if(gameObject.tag == "OnGround"){ 	
			// gamer can jump
			if(isGrounded && !isDead){
				leafs.SetActive(true);
				Current_anim.runtimeAnimatorController = run; 
				count = 0;
				leafs.SetActive(true);
			}
			
			else{
				leafs.SetActive(false);	
			}
			
		}
		
		// scene is level_2
		else if(gameObject.tag == "OnWater"){
			if(isGrounded && !isDead){
				Current_anim.runtimeAnimatorController = run; 
				count = 0;
				leafs.SetActive(true);
			}
		}
		
		// scene is level_3
		else if(gameObject.tag == "OnDesert"){
			if(isGrounded && !isDead){
				Current_anim.runtimeAnimatorController = run;
				count = 0;
				leafs.SetActive(true);
			}
			
			else{
				leafs.SetActive(false);
			}
		}
		
		if(!isDead){
			if(Input.touchCount > 0){	
				foreach(Touch touch in Input.touches){
					if(touch.phase == TouchPhase.Began){		
						// Returns from Update entirely, so a top-area touch also skips the fall
						// check for that frame.
						if(touch.position.y >= buttonAreaBottom) { return; }
						
						// count limits jumps to two before landing: the first push is 500, the
						// second 250, and it resets to 0 only while grounded.
						if (count == 0) {	
							gameObject.rigidbody2D.AddForce(new Vector2(0, 500));
							Current_anim.runtimeAnimatorController = jump; 
							isGrounded = false;
							count ++;
							pickSound(sounds[5]);
							
						} 
						else if (count == 1) {	
							gameObject.rigidbody2D.AddForce(new Vector2(0,250));
							Current_anim.runtimeAnimatorController = jump; 
							isGrounded = false;
							count ++;
							pickSound(sounds[6]);
						}
						
						
					}
				}
			}
			
			//gameover
			if(gameObject.transform.position.y < yLimit || gameObject.transform.position.x < xLimit){
				isDead = true; 
				Current_anim.runtimeAnimatorController = die; 
				// Disabling the collider lets the body fall away and avoids further pickups or
				// hazard triggers.
				gameObject.collider2D.enabled = false;
				pickSound(sounds[4]);
				StartCoroutine("_failed");
			}
			
			
			// editor section
			if(Input.GetKeyDown(KeyCode.UpArrow)){
				
				if(count == 0){ 
					gameObject.rigidbody2D.AddForce(new Vector2(0, 500));
					Current_anim.runtimeAnimatorController = jump; 
					isGrounded = false;
					pickSound(sounds[5]);
					count ++;
				} 
				else  if(count == 1){ 
					gameObject.rigidbody2D.AddForce(new Vector2(0, 250));
					Current_anim.runtimeAnimatorController = jump; 
					isGrounded = false;
					pickSound(sounds[6]);
					count ++;
				}
			}
			
			
		}
		
		// when player died then no update loop on.... until gameover scene
		else{
			return;
		}
		
	}

	IEnumerator _failed(){

		GameObject.Find("stats").SendMessage("StopAll");
		// Each death spends one key; with keys left a retry menu is shown instead of game over.
		PlayerPrefs.SetInt("currKey",PlayerPrefs.GetInt("currKey") - 1);

		isDead = true;
		
		
		// gets default key number, it means, no more chanlleges to pass
		if(PlayerPrefs.GetInt("currKey") < 1){
			Instantiate(Resources.Load("heyZapp")); 
			GameObject.Find("stats").SendMessage("lastCopyRecord");		

			// Unlocks the next level only when reaching 250 coins on level 1 or 500 on level 2,
			// and only if it is the next one still locked, so level_comp never goes down.
			if(Application.loadedLevel == 1 && PlayerPrefs.GetInt("lastCoin") >= 250){
				
				if(PlayerPrefs.GetInt("level_comp") - Application.loadedLevel == 1){
					PlayerPrefs.SetInt("level_comp",3);
				}
			}
			else if(Application.loadedLevel == 2 && PlayerPrefs.GetInt("lastCoin") >= 500){

				if(PlayerPrefs.GetInt("level_comp") - Application.loadedLevel == 1){
					PlayerPrefs.SetInt("level_comp",4);
				}
			}

			yield return new WaitForSeconds(1f);
			GameObject.Find("stats").SendMessage("LoadMenu",3);
		}
		else{ // player has key , give a chance to solve it
			Instantiate(Resources.Load("heyZapp")); 
			yield return new WaitForSeconds(1f);
			GameObject.Find("stats").SendMessage("LoadMenu",1);
		}
	}
	
	
	
	void OnCollisionEnter2D(Collision2D path){
		if(path.collider.gameObject.tag  == "ground"){
			isGrounded = true;
		}
	}
	
	// this condition reconfigurates gamer's turn
	void OnTriggerEnter2D(Collider2D other){
		
		if(other.gameObject.tag == "coin"){ 
			PlayerPrefs.SetInt("currCoin",PlayerPrefs.GetInt("currCoin") + 1);
			pickSound(sounds[0]);
			other.gameObject.SetActive(false); 
		}
		
		if(other.gameObject.tag == "key"){
			PlayerPrefs.SetInt("currKey",PlayerPrefs.GetInt("currKey") + 1);
			pickSound(sounds[3]);
			other.gameObject.SetActive(false); 
		}
		
		// bonus gifts are worth 50 points
		if(other.gameObject.tag == "gift"){
			PlayerPrefs.SetInt("currScore",PlayerPrefs.GetInt("currScore") + 50); // gifts is worth point 50
			pickSound(sounds[2]);
			other.gameObject.SetActive(false); // gamer can be preserved ..
		}
		
		// bad gifts are worth minus 100 points
		if(other.gameObject.tag == "chilli") {
			PlayerPrefs.SetInt("currScore",PlayerPrefs.GetInt("currScore") - 100); // chillies worth point is minus ..
			PlayerPrefs.SetInt("currCoin",PlayerPrefs.GetInt("currCoin") - 10); // chillies worth point is minus ..
			pickSound(sounds[1]);
			other.gameObject.SetActive(false); // gamer can be preserved ..
		}
		
		// control green-red or red-green color situtaion if gamer's touch it..
		if(other.gameObject.tag == "parrot"){
			PlayerPrefs.SetInt("currScore",PlayerPrefs.GetInt("currScore") + 500); // parrot is worth point 500
			PlayerPrefs.SetInt("currCoin",PlayerPrefs.GetInt("currCoin") + 10);
			pickSound(sounds[7]);
			// The parrot's collider is disabled rather than the object hidden, so it stays visible
			// after being collected.
			GameObject.Find("stats").SendMessage("controlParrot", SendMessageOptions.RequireReceiver); // true or false 
			other.collider2D.enabled = false;
			
		}
		
		// if gamer touch sharp thing is gameover turn
		if(other.gameObject.tag == "Finish"){ 
			isDead = true; 
			Current_anim.runtimeAnimatorController = die; 
			gameObject.collider2D.enabled = false;
			pickSound(sounds[4]);
			StartCoroutine("_failed");
		}
	}
	
	
	
}
