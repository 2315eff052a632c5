/*
 * Controls game state from PlayerPrefs keys, menu objects, audio volume, scroll speeds and parrot
 * respawns, with several methods called by name through SendMessage. Each frame, Update keeps the
 * screen awake and copies stored values into any GUIText labels that are present. It also handles
 * Escape: in scene 0 it closes the open submenu and returns to menu 7, or quits from main. In
 * scenes 1 to 3 it pauses the game. Run results move from curr* keys to last* keys through
 * lastCopyRecord, and BestPlayRecord then raises the best* keys.
 */
using UnityEngine; 
using System.Collections;

public class stats : MonoBehaviour
{

	public GameObject[] menues;
	public RuntimeAnimatorController[] parrotsAnimations;
	public Transform[] spawningAt;
	public GameObject myParrot;

	public GameObject[] ControlBgAndPath;
    public GameObject[] BgControl;



	/// <summary>
	/// Plays the clip once, unless the "sounds" pref is 1, which silences clicks.
	/// </summary>
	void click(AudioClip ac){
		if(PlayerPrefs.GetInt("sounds")==1){
			return;
		}
		audio.PlayOneShot(ac);

	}

	/// <summary>
	/// A "musics" value of 1 mutes the music and 0 sets full volume; any other value leaves it as
	/// it is. Scene 0 uses the AudioSource on "Camera", and later scenes use the one on
	/// "GameCamera".
	/// </summary>
	void ControlMusic(){
		if(PlayerPrefs.GetInt("musics")==1){
			if(Application.loadedLevel>0){
			AudioSource au = GameObject.Find("GameCamera").GetComponent("AudioSource") as AudioSource;
			au.volume=0;}
			else{
				AudioSource au = GameObject.Find("Camera").GetComponent("AudioSource") as AudioSource;
				au.volume=0;
				}

		}
		else if(PlayerPrefs.GetInt("musics")==0){
			if(Application.loadedLevel>0){
			AudioSource au = GameObject.Find("GameCamera").GetComponent("AudioSource") as AudioSource;
			au.volume=1;}
			else{
				AudioSource au = GameObject.Find("Camera").GetComponent("AudioSource") as AudioSource;
				au.volume=1;
				
				}
		}
	}

	void resetPrefs(){
		// Clears the pause and dead flags each time the scene starts.
		PlayerPrefs.SetInt("pause",0);
		PlayerPrefs.SetInt("dead",0);

		if(PlayerPrefs.GetInt("sounds")!=0){}
		else{
			PlayerPrefs.SetInt("sounds",0);
		}

		if(PlayerPrefs.GetInt("musics")!=0){}
		else{
			PlayerPrefs.SetInt("musics",0);
		}

		

	}
	
	
	// Use this for initialization
	void Start ()
	{
		// Time.timeScale is global and outlives scene loads, so a run paused at 0 would otherwise
		// stay frozen here.
		Time.timeScale=1;
		resetPrefs();

	
	}	
	/// <summary>
	/// Stops scrolling. Every path object must have a setSpeedPath receiver. Background entries may
	/// be null and are skipped, and their message needs no receiver.
	/// </summary>
	void StopAll(){

		for(int i=0;i<ControlBgAndPath.Length;i++){
			ControlBgAndPath[i].SendMessage("setSpeedPath",0f);
		}
		
		for(int p=0;p<BgControl.Length;p++){
			if(BgControl[p])BgControl[p].SendMessage("setSpeedBg",0f,SendMessageOptions.DontRequireReceiver);
		}
		
	}
	void StartAll(){

		// Only paths tagged path_g, path_w or path_d are set to -35; paths with other tags keep
		// their current speed. Backgrounds are set to -20, so they scroll slower than the paths.
		for(int i=0;i<ControlBgAndPath.Length;i++){
			if(ControlBgAndPath[i].tag=="path_g"){
				ControlBgAndPath[i].SendMessage("setSpeedPath",-35f);}
			else if(ControlBgAndPath[i].tag=="path_w"){
				ControlBgAndPath[i].SendMessage("setSpeedPath",-35f);}
			else if(ControlBgAndPath[i].tag=="path_d"){
				ControlBgAndPath[i].SendMessage("setSpeedPath",-35f);}
		}
		for(int p=0;p<BgControl.Length;p++){
			if(BgControl[p])BgControl[p].SendMessage("setSpeedBg",-20f,SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Switches the tagged parrot to animation 2 and plays animation 0 on mainParrot for 1.5 s. It
	/// then gives the parrot animation 1, removes mainParrot, waits 2 s, destroys the old parrot
	/// objects and spawns a new one. WaitForSeconds uses scaled time, so the sequence stalls while
	/// timeScale is 0.
	/// </summary>
	IEnumerator controlParrot(){

		Animator parrotAnim = GameObject.FindWithTag("parrot").GetComponent("Animator") as Animator;
		parrotAnim.runtimeAnimatorController = parrotsAnimations[2];
		Animator mainParrot= GameObject.Find("mainParrot").AddComponent("Animator") as Animator;
		mainParrot.runtimeAnimatorController = parrotsAnimations[0];
		yield return new WaitForSeconds(1.5f);
		Destroy(mainParrot);
		parrotAnim.runtimeAnimatorController = parrotsAnimations[1];
		Destroy(GameObject.Find("mainParrot"));
		yield return new WaitForSeconds(2);
		if(GameObject.Find("parrotObject(Clone)"))Destroy(GameObject.Find("parrotObject(Clone)"));
		Destroy(GameObject.Find("parrotObject"));
		spawnAgain();
	
	}
	
	void spawnAgain(){
		
		GameObject parrot = new GameObject("parrotObject");
		
		// The integer Random.Range excludes its upper bound, so with 3 spawn points the index is
		// 0, 1 or 2.
		parrot = Instantiate(myParrot,spawningAt[Random.Range(0,spawningAt.Length)].position,Quaternion.identity) as GameObject;		
		parrot.transform.parent = GameObject.Find("spawnPoint").transform;
		// After parenting under spawnPoint, the local scale is reset to 1 so the clone takes on
		// the parent's scale.
		parrot.transform.localScale = new Vector3(1,1,1);
		
		
	}

	// Update is called once per frame
	void Update ()
	{
		// -1 is SleepTimeout.NeverSleep, which keeps the screen on.
		Screen.sleepTimeout=-1;
		assign_Record();
	
		if(Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevel==0){
			
			// Submenus are checked in this order, and only the first one found is closed.
			if(GameObject.Find("setting")){
				UnLoadMenu(4);
				LoadMenu(7);
			}
			else if(GameObject.Find("statistics")){
				UnLoadMenu(5);
				LoadMenu(7);
			}
			else if(GameObject.Find("help")){
				UnLoadMenu(8);
				LoadMenu(7);
			}
			else if(GameObject.Find("main")){
				Application.Quit();
			}
			else if(GameObject.Find("levels")){
				UnLoadMenu(6);
				LoadMenu(7);
			}
		}	
		else if(Input.GetKeyDown(KeyCode.Escape)){

			if(Application.loadedLevel==1 || Application.loadedLevel==2  || Application.loadedLevel==3){

				// Escape is ignored while a pause, game-over or run-again screen is already shown,
				// so the pause steps are not repeated.
				if(GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("run_again"))return;
				Instantiate(Resources.Load("LeadBoltAd"));
				GameObject.Find("player").SendMessage("OnPause",true);
				GameObject.Find("stats").SendMessage("StopAll");
				// Time is frozen after the pause messages are sent, and menus[2] is then shown.
				Time.timeScale=0;
				GameObject.Find("stats").SendMessage("LoadMenu",2);
			}

		}
	
	
	}
	
	void LoadMenu(int x){
		// The index goes straight into the array, so a value outside menues throws.
		menues[x].SetActiveRecursively(true);
		
	}
	void UnLoadMenu(int r){
		
		menues[r].SetActiveRecursively(false);
		
	}

	/// <summary>
	/// Labels tagged h* and T* show the current run, C* the last run and B* the best. A negative
	/// key count is shown as "0".
	/// </summary>
	void assign_Record(){

		if(GameObject.Find("hcoin")){
			GameObject.Find("hcoin").guiText.text = PlayerPrefs.GetInt("currCoin").ToString();}
		
		if(GameObject.Find("hscore")){
			GameObject.Find("hscore").guiText.text = PlayerPrefs.GetInt("currScore").ToString();}
		
		if(GameObject.Find("hkey")){
			
			if(PlayerPrefs.GetInt("currKey")>=0){
				GameObject.Find("hkey").guiText.text = PlayerPrefs.GetInt("currKey").ToString();}
			else{
				GameObject.Find("hkey").guiText.text = "0";}
		}
		
		if(GameObject.FindWithTag("Tkey")){
			
			if(PlayerPrefs.GetInt("currKey")>=0){
				GameObject.FindWithTag("Tkey").guiText.text = PlayerPrefs.GetInt("currKey").ToString();}
			else{
				GameObject.FindWithTag("Tkey").guiText.text = "0";}
		}
		
		if(GameObject.FindWithTag("Tcoin")){
			GameObject.FindWithTag("Tcoin").guiText.text = PlayerPrefs.GetInt("currCoin").ToString();}
		
		if(GameObject.FindWithTag("Tscore")){
			GameObject.FindWithTag("Tscore").guiText.text = PlayerPrefs.GetInt("currScore").ToString();}
		
		if(GameObject.FindWithTag("Ccoin")){
			GameObject.FindWithTag("Ccoin").guiText.text = PlayerPrefs.GetInt("lastCoin").ToString();
		}
		
		if(GameObject.FindWithTag("Cscore")){
			GameObject.FindWithTag("Cscore").guiText.text = PlayerPrefs.GetInt("lastScore").ToString();
		}
		
		if(GameObject.FindWithTag("Bcoin")){
			GameObject.FindWithTag("Bcoin").guiText.text = PlayerPrefs.GetInt("bestCoin").ToString();
		}
		
		if(GameObject.FindWithTag("Bscore")){
			GameObject.FindWithTag("Bscore").guiText.text = PlayerPrefs.GetInt("bestScore").ToString();
		}
		
			
	}

	void BestPlayRecord(){
		// The best value is raised only when the last run beats it: with a best of 40 and a last
		// score of 55, best becomes 55, while a last score of 30 leaves 40. Call this after
		// lastCopyRecord.
		if(PlayerPrefs.GetInt("bestScore")<PlayerPrefs.GetInt("lastScore")){
			PlayerPrefs.SetInt("bestScore",PlayerPrefs.GetInt("lastScore"));
		}
		if(PlayerPrefs.GetInt("bestCoin")<PlayerPrefs.GetInt("lastCoin")){
			PlayerPrefs.SetInt("bestCoin",PlayerPrefs.GetInt("lastCoin"));
		}
	}

	void lastCopyRecord(){
		// Copies the current run into the last* keys.
		PlayerPrefs.SetInt("lastCoin",PlayerPrefs.GetInt("currCoin"));
		PlayerPrefs.SetInt("lastScore",PlayerPrefs.GetInt("currScore"));
	}

	void resetCurrRecord(){
		
		// A new run starts with 2 keys and zero coins and score.
		PlayerPrefs.SetInt("currKey",2);
		PlayerPrefs.SetInt("currCoin",0);
		PlayerPrefs.SetInt("currScore",0);
		
	}

	void resetAllRecords(){
		resetCurrRecord();
		// Also clears the last and best records, not just the current run.
		PlayerPrefs.SetInt("lastCoin",0);
		PlayerPrefs.SetInt("lastScore",0);
		PlayerPrefs.SetInt("bestScore",0);
		PlayerPrefs.SetInt("bestCoin",0);


		
	}


}
