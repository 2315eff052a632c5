/*
 * Runs one touch button drawn with a GUITexture. Touching it shows the press texture; lifting the
 * finger over it restores the normal texture and calls btn_control. btn_control picks an action
 * from the button's GameObject name and from which menu object currently exists: pause_menu,
 * run_again, game_over, main or setting. Actions are sent by name with SendMessage to the objects
 * "stats", "player" and "Loading", so those objects must exist when a branch runs. Between
 * touches, buttons tagged sound_ or music_ show their PlayerPrefs setting.
 */
using UnityEngine;

public class btn : MonoBehaviour {
	public Texture2D normal,press;
	private string btn_name;
	public AudioClip btn_sound;

	void Start () {
		// Asks stats to apply the music setting as each button starts. GameObject.Find returns
		// null when no object has that name, and calling SendMessage on that null then throws.
		GameObject.Find("stats").SendMessage("ControlMusic");	
	}

	void changeTexture(){
		// A sound_ or music_ button shows press while its PlayerPrefs value is 1. Every other
		// button, and every other value, falls back to the normal texture.
		if(PlayerPrefs.GetInt ("sounds") == 1 &&  gameObject.tag == "sound_" ){
			guiTexture.texture = press;
		}
		else if(PlayerPrefs.GetInt ("musics") == 1 &&  gameObject.tag == "music_" ){
			guiTexture.texture = press;
		}
		else{
			guiTexture.texture = normal;	
		}
	}
		
	void Update () {
		// Repeated every frame while no finger is down so the toggle look follows PlayerPrefs even
		// after another button changed it; a held touch keeps the pressed look set on touch began.
		if(Input.touchCount == 0){
			changeTexture();
		}

		if(Input.touchCount > 0){	
			foreach(Touch touch in Input.touches){
		
				if(touch.phase == TouchPhase.Began){		

					if(guiTexture.HitTest(touch.position)){
						// Storing the name lets btn_control compare it against strings such as
						// _replay. Only an ended touch that still hits the texture triggers the
						// action.
						btn_name = guiTexture.name;
						guiTexture.texture = press;
			
					}
				}

				if(touch.phase == TouchPhase.Ended){
					if(guiTexture.HitTest(touch.position)){
						guiTexture.texture = normal;
						btn_name = guiTexture.name;
						btn_control();
						
					}	

				}
			}
		}

	}

	/// <summary>
	/// Menu checks run in order, and the first menu object found wins. So while pause_menu exists,
	/// only _replay, _resume and _main do anything, and _pause is reached only when none of the
	/// five menu objects is present.
	/// </summary>
	void btn_control(){
		// if gui texture is to play pause button
		if(GameObject.Find("pause_menu")){
		
			if(btn_name == "_replay"){
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("resetCurrRecord");
				GameObject.Find("stats").SendMessage("BestPlayRecord");
				GameObject.Find("Loading").SendMessage("setLevel",Application.loadedLevelName); 

			}
			
			else if(btn_name == "_resume"){
				// Undoes the timeScale of 0 set by the _pause branch before the player and stats
				// restart. UnLoadMenu gets the same 2 that branch passes to LoadMenu.
				Time.timeScale = 1;
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("player").SendMessage("OnPause",false); 
				GameObject.Find("stats").SendMessage("StartAll");
				GameObject.Find("stats").SendMessage("UnLoadMenu",2); 
				
			}
			
			else if(btn_name == "_main"){	
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("resetCurrRecord");
				GameObject.Find("stats").SendMessage("BestPlayRecord");
				GameObject.Find("Loading").SendMessage("setLevel","main"); 

			}
			
		}

		// if gui texture is to play run_again button
		else if(GameObject.Find("run_again")){
			
			if(btn_name == "_run"){
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("Loading").SendMessage("setLevel",Application.loadedLevelName); 
				
			}

			else if(btn_name == "_main"){	
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("resetCurrRecord");
				GameObject.Find("stats").SendMessage("BestPlayRecord");
				GameObject.Find("Loading").SendMessage("setLevel","main"); 
				
			}

		}


		// if gui texture is to play gameover button
		else if(GameObject.Find("game_over")){
			
			if(btn_name == "_replay"){
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("resetCurrRecord");
				GameObject.Find("stats").SendMessage("BestPlayRecord");
				GameObject.Find("Loading").SendMessage("setLevel",Application.loadedLevelName); 
			}
			
			else if(btn_name == "_main"){	
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("resetCurrRecord");
				GameObject.Find("stats").SendMessage("BestPlayRecord");
				GameObject.Find("Loading").SendMessage("setLevel","main");
				
			}
			
		}

		// if gui texture is to play main buttons
		else if(GameObject.Find("main")){
			
			if(btn_name == "_play"){	
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("LoadMenu",6);
				GameObject.Find("stats").SendMessage("UnLoadMenu",7);
			}
			
			else if(btn_name == "_stats"){	
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("LoadMenu",5); 
				GameObject.Find("stats").SendMessage("UnLoadMenu",7);
			}
			
			else if(btn_name == "_setting"){
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("LoadMenu",4); 
				GameObject.Find("stats").SendMessage("UnLoadMenu",7);
			}

			else if(btn_name == "_help"){
				GameObject.Find("stats").SendMessage("click",btn_sound);
				GameObject.Find("stats").SendMessage("LoadMenu",8); 
				GameObject.Find("stats").SendMessage("UnLoadMenu",7);
			}
			
		}
	
		// when gui texture is on setting menu
		else if(GameObject.Find("setting")){
			
			if(btn_name == "_sound"){
				GameObject.Find("stats").SendMessage("click",btn_sound);
				// Flips only 0 and 1. GetInt gives 0 for a missing key, so the first tap stores 1,
				// while any other stored value is left as it is.
				if(PlayerPrefs.GetInt ("sounds") == 1){
					PlayerPrefs.SetInt ("sounds", 0);
				}
				else if(PlayerPrefs.GetInt ("sounds") == 0){
					PlayerPrefs.SetInt ("sounds", 1);
				}
			}

			else if(btn_name == "_music"){
				GameObject.Find("stats").SendMessage("click",btn_sound);
				if(PlayerPrefs.GetInt ("musics") == 1){
					PlayerPrefs.SetInt ("musics", 0);
				}
				else if(PlayerPrefs.GetInt ("musics") == 0){
					PlayerPrefs.SetInt ("musics", 1);
				}

				// Sent again after the flip so stats reads the new musics value.
				GameObject.Find("stats").SendMessage("ControlMusic"); 
			}		
		}

		else if(btn_name == "_pause"){
			//when any menu is pause not invoked
			if(GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("run_again")){
				// Returns before the click, so a pause tap over an open menu makes no sound.
				return;
			}

			GameObject.Find("stats").SendMessage("click",btn_sound);
			GameObject.Find("player").SendMessage("OnPause",true); 
			GameObject.Find("stats").SendMessage("StopAll");
			Time.timeScale = 0.0f; 
			GameObject.Find("stats").SendMessage("LoadMenu",2);
			
		}

	}
}
