using UnityEngine;

/// <summary>
/// Level select button; level_comp holds one more than the highest playable level, so level 1 is
/// open once it is 2.
/// </summary>
public class load_levels : MonoBehaviour {
	
	public Texture2D unlocked,locked,pressed;
	public int level;
	private string level_name;
	public AudioClip click_sound;

	void Start () {
		// when not entered levels before
		if(PlayerPrefs.GetInt ("level_comp") == 0){ 
			// A missing key reads as 0, so the first visit opens level 1 only.
			PlayerPrefs.SetInt ("level_comp",2); 
		}
	}

	void Update () {
		// While a finger is down, the pressed look set on touch began stays.
		if(Input.touchCount == 0){
			// all unblocked
			if(level < PlayerPrefs.GetInt ("level_comp")){
				guiTexture.texture = unlocked;
			} 
			else{
				guiTexture.texture = locked;
			}
		}

		// this condition is important cause whether level is blocked , not accessile touchscreen
		if(Input.touchCount > 0 && level < PlayerPrefs.GetInt ("level_comp")){	
			foreach(Touch touch in Input.touches){
				
				if(touch.phase == TouchPhase.Began){		
					
					if(guiTexture.HitTest(touch.position)){
						guiTexture.texture = pressed;
						level_name = guiTexture.name;
					}
				}
				
				if(touch.phase == TouchPhase.Ended){
					if(guiTexture.HitTest(touch.position)){
						guiTexture.texture = unlocked;
						level_name = guiTexture.name;
						load();
					}	
					
				}
			}
		}

	}


	void click_it(){
		AudioSource.PlayClipAtPoint(click_sound,transform.position);
	}
		
	/// <summary>
	/// level loadeds
	/// </summary>
	void load() {
		
		// The texture name and the unlock count are checked again so a mismatched level field
		// cannot open a locked level.
		if(level_name == "Level_1" && 1 < PlayerPrefs.GetInt("level_comp")){
			GameObject.Find("stats").SendMessage("resetCurrRecord");
			GameObject.Find("Loading").SendMessage("setLevel","level_1");
		}

		else if(level_name == "Level_2" && 2 < PlayerPrefs.GetInt("level_comp")){
			GameObject.Find("stats").SendMessage("resetCurrRecord");
			GameObject.Find("Loading").SendMessage("setLevel","level_2");
		}
		else if(level_name == "Level_3" && 3 < PlayerPrefs.GetInt("level_comp")){
			GameObject.Find("stats").SendMessage("resetCurrRecord");
			GameObject.Find("Loading").SendMessage("setLevel","level_3");

		}
		
	}
	
}
