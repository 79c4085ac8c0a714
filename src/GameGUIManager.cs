/*
 * Drives the menu and in-game NGUI screens of a runner game: it switches which panel GameObjects
 * are active, binds button callbacks to game, shop and quit actions, and saves audio, sensitivity
 * and character choice through PlayerPrefsX as one-element arrays. Awake takes GameManager from
 * the main camera and Start finds PropManager by name, restores saved slider values, shows the
 * start or role screen, then registers buttons. GameStart is a coroutine that plays the camera
 * intro, spawns the player and only then enables pause. The character selector slides a parent
 * along x in steps of 2, and the selected index is read back as |TargetPos/2|. The slider setting
 * methods do nothing while GlobalVariables.IsReLoadScene is set or in the first two seconds after
 * startup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameGUIManager : MonoBehaviour {
	
	public GameObject StartGUIObject;
	public GameObject SettingGUIObject;
	public GameObject PlayingGUIObject;
	public GameObject PauseGUIObject;
	public GameObject StoreGUIObject;
	public GameObject RoleGUIObject;
	public GameObject StatsGUIObject;
	public GameObject ExitGUIObject;
	public GameObject CoverObject;
	public GameObject RateObject;
	
	public NGUIButtonAction Button_PlayGame;
	public NGUIButtonAction Button_Score;
	public NGUIButtonAction Button_Setting;
	public NGUIButtonAction Button_Store;
	public NGUIButtonAction Button_Pause;
	public NGUIButtonAction Button_Resume;
	public NGUIButtonAction Button_Start;
	public NGUIButtonAction Button_RunAgain;
	public NGUIButtonAction Button_Exit;
	
	public GameAudioControler AudioControler;
	public UISlider BGAudioControlSlider;
	public UISlider EffectAudioControlSlider;
	public UISlider SensitivityControlSlider;
	
	public NGUIButtonAction PropExtractCoin_Buy;
	public NGUIButtonAction PropSpeedUp_Buy;
	public NGUIButtonAction PropNoEmemy_Buy;
	public NGUIButtonAction PropSlowDown_Buy;
	public NGUIButtonAction PropGirl_Buy;
	public NGUIButtonAction PropUncle_Buy;
	public NGUIButtonAction PropCat_Buy;
	public NGUIButtonAction PropRobot_Buy;
	
	public UISlider[] PropSlider;
	public UILabel[] PropPriceText;
	public UILabel[] PropInfoText;
	public GameObject[] ButtonBuyObject;
	
	public UILabel CoinText;
	
	private GameManager m_GameManager;
	private PropManager m_PropManager;
	
	public UILabel SoreText;
	public UILabel GoldText;
	
	public UILabel[] GameResultText;
	
	public NGUIButtonAction Button_RoleLeft;
	public NGUIButtonAction Button_RoleRight;
	public NGUIButtonAction Button_RoleStart;
	public NGUIButtonAction Button_RoleShop;
	
	/// <summary>
	/// X position the selector is moving to, kept even: InitStatus sets index*-2 and the arrows add
	/// or subtract 2, so -4 means index 2.
	/// </summary>
	private float TargetPos;
	private float CurrentPos;
	
	public GameObject PlayerSelectParent;
	public GameObject PlayerSelectObject;
	public UICheckbox[] PlayerSelectCheck;
	public UISprite PlayerLock;
	public GameObject Button_RunAgainDisable;
	
	public UILabel[] GamePauseText;
	
	public UILabel PlayerBestScore;
	public UILabel PlayerMostCoins;
	public UILabel PlayerFarthestDistance;
	public UILabel PlayerTotalCoins;
	public UILabel PlayerTotalDistance;
	
	public NGUIButtonAction Button_Quit;
	public NGUIButtonAction Button_QuitCancel;
	
	public NGUIButtonAction Button_RateSure;
	public NGUIButtonAction Button_RateCancel;
	public UISprite UISpriteText;
	
	public GameObject GuiderJumpGUIObject;
	public GameObject GuiderGlideGUIObject;
	public GameObject GuiderTurnLeftGUIObject;
	public GameObject GuiderTurnRightGUIObject;
	public GameObject GuiderWaveGUIObject;
	
	/// <summary>
	/// Unity runs Awake before OnEnable, and OnEnable reaches PlayerSelectCheckBoxControl, which
	/// reads m_GameManager.PropKey, so the lookup has to happen here and not in Start.
	/// </summary>
	private void Awake () {
		m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
	}

	private void Start () {
		
		// Lookup is by scene object name; if no object is named "PropManager" this throws before
		// any button is registered.
		m_PropManager = GameObject.Find("PropManager").GetComponent<PropManager>();
		
		// Saved slider values are restored before the screens are shown; the setting methods below
		// return early while Time.time < 2, so values set here are not written back at startup.
		SetDefaultGUIValue();
		
		ShowStartGUI();
		
		RegisterButtonEvent();
		
		if(PlayerPrefs.HasKey(GlobalVariables.Sensitivity)){
			GlobalVariables.SensitivityValue = PlayerPrefsX.GetFloatArray(GlobalVariables.Sensitivity)[0];
		}
		
		BackGroundMusicInit();
		
		// Button_RunAgain sets this flag before the scene restarts; clearing it here means only
		// the next Start skips the menu and runs straight away.
		if(GlobalVariables.IsRunAgain){
			GlobalVariables.IsRunAgain = false;
			StartCoroutine(GameStart());
		}
		
	}
	
	/// <summary>
	/// Runs on every enable, not only the first, so the selector is brought back to the saved
	/// character each time this object turns on.
	/// </summary>
	private void OnEnable(){
		InitStatus();
	}
	
	private void RegisterButtonEvent(){
		
		// Handlers are assigned with = rather than added, so each button keeps exactly one
		// callback and any later assignment replaces it.
		Button_PlayGame.OnActived = delegate(){
			StartCoroutine(GameStart());
		};
		
		Button_Store.OnActived = delegate(){
			ShowGameShop();
		};
		
		Button_Setting.OnActived = delegate(){
			ShowGameSetting();
		};
		
		Button_Score.OnActived = delegate(){
			ShowGameScore();
		};
		 
		Button_Start.OnActived = delegate(){
			// Pause sets timeScale to 0, so leaving for the menu must restore it or every tween
			// and WaitForSeconds would stall.
			Time.timeScale = 1;
			GlobalVariables.IsShowStartGUI = true;
			GlobalVariables.IsReLoadScene = true;
			ShowStartGUI();
			m_GameManager.GameInit();
		};
		
		// Shop indices 0 to 3 are normal props and 4 to 7 are characters; the same numbers index
		// PropKey, PropSlider, PropPriceText and PropInfoText.
		PropExtractCoin_Buy.OnActived = delegate(){
			m_PropManager.BuyNormalPropsAction(0);
		};
		
		PropSpeedUp_Buy.OnActived = delegate(){
			m_PropManager.BuyNormalPropsAction(1);
		};
		
		PropNoEmemy_Buy.OnActived = delegate(){
			m_PropManager.BuyNormalPropsAction(2);
		};
		
		PropSlowDown_Buy.OnActived = delegate(){
			m_PropManager.BuyNormalPropsAction(3);
		};
		
		PropGirl_Buy.OnActived = delegate(){
			m_PropManager.BuyPlayerPropsAction(4);
		};
		
		PropUncle_Buy.OnActived = delegate(){
			m_PropManager.BuyPlayerPropsAction(5);
		};
		
		PropCat_Buy.OnActived = delegate(){
			m_PropManager.BuyPlayerPropsAction(6);
		};
		
		PropRobot_Buy.OnActived = delegate(){
			m_PropManager.BuyPlayerPropsAction(7);
		};
		
		Button_RunAgain.OnActived = delegate(){
			GlobalVariables.IsRunAgain = true;
			GlobalVariables.IsShowStartGUI = true;
			GlobalVariables.IsReLoadScene = true;
			ShowStartGUI();
			m_GameManager.RestartGame();
		};
		
		Button_RoleLeft.OnActived = delegate(){
			NextPlayer();
		};
		
		Button_RoleRight.OnActived = delegate(){
			PrePlayer();
		};
		
		Button_RoleStart.OnActived = delegate(){
			Time.timeScale = 1;
			GlobalVariables.IsShowStartGUI = true;
			GlobalVariables.IsReLoadScene = true;
			ShowStartGUI();
			m_GameManager.GameInit();
		};
		
		Button_RoleShop.OnActived = delegate(){
			// Unlike ShowGameShop, this also hides the role panel because it is opened from the
			// role screen.
			StartGUIObject.SetActiveRecursively(false);
			PlayerSelectObject.SetActiveRecursively(false);
			StoreGUIObject.SetActiveRecursively(true);
			RoleGUIObject.SetActiveRecursively(false);
		};
		
		Button_Exit.OnActived = delegate(){
			ShowExitWindow(true);
		};
		
		Button_Quit.OnActived = delegate(){
			Application.Quit();
		};
		
		Button_QuitCancel.OnActived = delegate(){
			ShowExitWindow(false);
			ShowStartGUI();
		};
		
		Button_RateSure.OnActived = delegate(){
			Application.OpenURL("market://details?id=com.example.runner");
			ShowRateWindow(false);
		};
		
		Button_RateCancel.OnActived = delegate(){
			ShowRateWindow(false);
			ShowStartGUI();
		};
		
	}
	
	/// <summary>
	/// With IsShowStartGUI set, every panel except the start menu is hidden; otherwise the role and
	/// character-select panels are shown and the lock state is refreshed for the current TargetPos.
	/// </summary>
	public void ShowStartGUI(){
		if(GlobalVariables.IsShowStartGUI){
			SettingGUIObject.SetActiveRecursively(false);
			PlayingGUIObject.SetActiveRecursively(false);
			PauseGUIObject.SetActiveRecursively(false);
			StoreGUIObject.SetActiveRecursively(false);
			RoleGUIObject.SetActiveRecursively(false);
			PlayerSelectObject.SetActiveRecursively(false);
			StatsGUIObject.SetActiveRecursively(false);
			ExitGUIObject.SetActiveRecursively(false);
			RateObject.SetActiveRecursively(false);
			StartGUIObject.SetActiveRecursively(true);
		}
		else{
			SettingGUIObject.SetActiveRecursively(false);
			PlayingGUIObject.SetActiveRecursively(false);
			PauseGUIObject.SetActiveRecursively(false);
			StoreGUIObject.SetActiveRecursively(false);
			StartGUIObject.SetActiveRecursively(false);
			StatsGUIObject.SetActiveRecursively(false);
			ExitGUIObject.SetActiveRecursively(false);
			RateObject.SetActiveRecursively(false);
			RoleGUIObject.SetActiveRecursively(true);
			PlayerSelectObject.SetActiveRecursively(true);
			PlayerSelectCheckBoxControl();
		}
	}
	
	public void ShowGameSetting(){
		// Clearing IsReLoadScene lets the slider setting methods apply and save changes while this
		// panel is open.
		GlobalVariables.IsReLoadScene = false;
		// Renderers are turned off before the object is deactivated.
		SetRenderActiveRecursively(StartGUIObject , false);
		StartGUIObject.SetActiveRecursively(false);
		SettingGUIObject.SetActiveRecursively(true);
	}
	
	public IEnumerator GameStart () {
		// Pause stays unclickable until the player exists and the Resume handler below holds its
		// CharacterControl.
		Button_Pause.gameObject.GetComponent<BoxCollider>().enabled = false;
		AudioControler.BackGroundMusic.clip = AudioControler.BackGroundAudioClip[1];
		AudioControler.BackGroundMusic.Play();
		PlayingGUIObject.SetActiveRecursively(true);
		StartGUIObject.SetActiveRecursively(false);
		
		Animation camAni = Camera.mainCamera.GetComponent<Animation>();
		camAni.clip = camAni.GetClip("Camera_Start");	
		camAni.Play("Camera_Start");
		
		// WaitForSeconds uses scaled time, so the 2.5 s intro and the 0.5 s after spawning (3 s in
		// total) only pass while timeScale is above 0.
		yield return new WaitForSeconds(2.5f);
		
		GameObject player = m_GameManager.InstantiatePlayer();
		yield return new WaitForSeconds(0.5f);
		
		Camera.mainCamera.GetComponent<SmoothFollow>().target = player.transform;
						
		CharacterControl cc = player.GetComponent<CharacterControl>();
		
		// The delegate captures this run's cc, so it is rebound on every GameStart and resumes the
		// newest player.
		Button_Resume.OnActived = delegate(){
			cc.enabled = true;
			Time.timeScale = 1;
			PlayingGUIObject.SetActiveRecursively(true);
			PauseGUIObject.SetActiveRecursively(false);
			AudioControler.BackGroundMusic.Play();
		};
		
		Button_Pause.gameObject.GetComponent<BoxCollider>().enabled = true;
		
		Button_Pause.OnActived = delegate(){
			ShowGamePause();
		};
	}
	
	public void ShowGamePause(){
		// Found by object name; if nothing named "Player" exists the button does nothing and the
		// game is not paused.
		GameObject player = GameObject.Find("Player");
		if(player){
			CharacterControl cc = player.GetComponent<CharacterControl>();
			
			cc.enabled = false;
			Time.timeScale = 0;
			PlayingGUIObject.SetActiveRecursively(false);
			PauseGUIObject.SetActiveRecursively(true);
			AudioControler.BackGroundMusic.Pause();		
			// The casts truncate, so a score of 123.9 shows as 123.
			ShowGamePauseScoreText((int)cc.CurrentScores , (int)cc.CurrentMeters , cc.CurrentCoins);
		}
	}
	
	public void ShowGamePauseScoreText(int score , int distance , int coin){
		GamePauseText[0].text = score.ToString();
		GamePauseText[1].text = distance.ToString();
		GamePauseText[2].text = coin.ToString();
	}
	
	/// <summary>
	/// The end of a run shows the role screen with the run-again button, and switches back to
	/// background clip 0.
	/// </summary>
	public void ShowGameResult(){
		SettingGUIObject.SetActiveRecursively(false);
		PlayingGUIObject.SetActiveRecursively(false);
		PauseGUIObject.SetActiveRecursively(false);
		StoreGUIObject.SetActiveRecursively(false);
		StartGUIObject.SetActiveRecursively(false);
		StatsGUIObject.SetActiveRecursively(false);
		RoleGUIObject.SetActiveRecursively(true);
		PlayerSelectObject.SetActiveRecursively(true);
		Button_RunAgainDisable.SetActiveRecursively(false);
		BackGroundMusicInit();
	}
	
	public void SetResultText(int score , int distance , int coin){
		GameResultText[0].text = score.ToString();
		GameResultText[1].text = distance.ToString();
		GameResultText[2].text = coin.ToString();
	}
	
	private void InitStatus(){
		// Skips the reset while a slide is still running, meaning the parent is more than 0.1 from
		// TargetPos.
		if(Mathf.Abs(TargetPos-PlayerSelectParent.transform.localPosition.x)>0.1f){
			return;
		}
		int targetIndex = 0;
		if(PlayerPrefs.HasKey(GlobalVariables.PlayerSelectedID)){
			targetIndex = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0];
		}
		
		// Example: saved index 3 gives TargetPos -6, and Slide eases the parent there.
		TargetPos = targetIndex*-2;
		
		for(int i = 0; i<PlayerSelectCheck.Length; i++){
			PlayerSelectCheck[i].isChecked = false;
		}
		
		// The saved index must be below PlayerSelectCheck.Length.
		PlayerSelectCheck[targetIndex].isChecked = true;
		Slide();
	}
	
	private void Slide(){
		CurrentPos = PlayerSelectParent.transform.localPosition.x;
		// Stopping the running value tween first keeps two tweens from both driving ApplySlide.
		iTween.Stop(gameObject , "value");
		// Eases from the current x to TargetPos over 0.8 s and calls ApplySlide with each value.
		iTween.ValueTo(gameObject , iTween.Hash("time" , 0.8f , "from" , CurrentPos , "to" , TargetPos , "easetype" , iTween.EaseType.easeInOutExpo , "onupdate" , "ApplySlide"));
		
		// The checkboxes and lock follow TargetPos at once, before the slide has ended.
		PlayerSelectCheckBoxControl();
	}
	
	private void ApplySlide(float position){
		// Y and z are forced to 0, so the parent always stays on the x axis.
		PlayerSelectParent.transform.localPosition = new Vector3(position , 0 , 0);
	}
	
	public void NextPlayer(){
		if(Mathf.Abs(TargetPos-PlayerSelectParent.transform.localPosition.x)>0.1f){
			return;
		}
		
		// Moves only if x <= -1.5, i.e. not at index 0; from -4 it goes to -2, and at 0 nothing
		// happens.
		if(PlayerSelectParent.transform.localPosition.x <= -3+1.5f){
			TargetPos += 2;
			Slide();
		}
		
	}
	
	public void PrePlayer(){
		if(Mathf.Abs(TargetPos-PlayerSelectParent.transform.localPosition.x)>0.1f){
			return;
		}
		
		// Moves only if x >= -6.5; from -6 it goes to -8 (index 4), and at -8 it stops, which
		// keeps the index within 0 to 4.
		if(PlayerSelectParent.transform.localPosition.x >= -8+1.5f){
			TargetPos += -2;
			Slide();
		}
	}
	
	public void PlayerSelectCheckBoxControl(){
		for(int i = 0; i<PlayerSelectCheck.Length; i++){
			PlayerSelectCheck[i].isChecked = false;
		}
		// TargetPos/2 is whole because TargetPos stays even: -6/2 gives -3, its absolute value 3
		// prints as "3" and parses back to 3.
		int target = int.Parse(Mathf.Abs(TargetPos/2).ToString());
		PlayerSelectCheck[target].isChecked = true;
		// Index 0 is always usable; index n above 0 is unlocked if PropKey[3+n] exists, so index 2
		// checks PropKey[5], the character bought by shop prop 5.
		if(target==0){
			PlayerLock.enabled = false;
			Button_RunAgainDisable.SetActiveRecursively(false);
			Button_RunAgain.gameObject.SetActiveRecursively(true);
			// Only unlocked choices are saved, so a locked character never becomes the stored
			// selection.
			PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID , new int[]{target});
		}
		else if(PlayerPrefs.HasKey(m_GameManager.PropKey[3+target])){
			PlayerLock.enabled = false;
			Button_RunAgainDisable.SetActiveRecursively(false);
			Button_RunAgain.gameObject.SetActiveRecursively(true);
			PlayerPrefsX.SetIntArray(GlobalVariables.PlayerSelectedID , new int[]{target});
		}
		else{
			// A locked choice shows the lock sprite and swaps run-again for its disabled version.
			PlayerLock.enabled = true;
			Button_RunAgain.gameObject.SetActiveRecursively(false);
			Button_RunAgainDisable.SetActiveRecursively(true);
		}
	}
	
	public void ShowGameShop(){
		StartGUIObject.SetActiveRecursively(false);
		PlayerSelectObject.SetActiveRecursively(false);
		StoreGUIObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// The slider value and price text are set unconditionally; the info line is rebuilt only when
	/// the prop's PlayerPrefs key exists.
	/// </summary>
	public void SetNormalPropStatus(int propID , float sliderValue , string coin , bool isFirstBuy , List<Prop> GamePropConfig){
		PropSlider[propID].sliderValue = sliderValue;
		PropPriceText[propID].text = coin;
		
		if(PlayerPrefs.HasKey(m_GameManager.PropKey[propID])){
			int timeLevel = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[propID])[0];
			// Levels 1 to 4 read Time at that index and level 5 reuses Time[4], so level 3 yields
			// Info[0] + Time[3] + " " + Info[1]; level 0 leaves the text unchanged.
			if(timeLevel > 0 && timeLevel <= 4){
				PropInfoText[propID].text = GamePropConfig[propID].Info[0] + GamePropConfig[propID].Time[timeLevel] + " " + GamePropConfig[propID].Info[1];
			}
			else if(timeLevel == 5){
				PropInfoText[propID].text = GamePropConfig[propID].Info[0] + GamePropConfig[propID].Time[4] + " " + GamePropConfig[propID].Info[1];
			}
		}	
	}
	
	public void SetPlayerPropStatus(int propID , List<Prop> GamePropConfig){
		if(PlayerPrefs.HasKey(m_GameManager.PropKey[propID])){
			// An owned character shows only Info[0], relaid out in a wider label.
			PropInfoText[propID].text = GamePropConfig[propID].Info[0];
			PropInfoText[propID].transform.localPosition = new Vector3(-100 , 10 , 0);
			PropInfoText[propID].transform.localScale = new Vector3(30 , 30 , 0);
			PropInfoText[propID].lineWidth = 300;
			// Character props 4 to 7 map to ButtonBuyObject 0 to 3; scaling the buy button and its
			// sibling ValueLabel to zero hides them while they stay active.
			ButtonBuyObject[propID-4].transform.localScale = Vector3.zero;
			ButtonBuyObject[propID-4].transform.parent.FindChild("ValueLabel").localScale = Vector3.zero;
		}
	}
	
	public void ShowExitWindow(bool show){
		ExitGUIObject.SetActiveRecursively(show);
	}
	
	public void ShowRateWindow(bool show){
		RateObject.SetActiveRecursively(show);
		// The sprite name is the SystemLanguage enum name, so the atlas needs a sprite for each
		// language that can appear.
		UISpriteText.spriteName = Application.systemLanguage.ToString();
	}
	
	public void ShowGameScore(){
		// Hides the other panels and shows only the stats panel; the exit and rate windows are
		// left as they are.
		StartGUIObject.SetActiveRecursively(false);
		SettingGUIObject.SetActiveRecursively(false);
		PlayingGUIObject.SetActiveRecursively(false);
		PauseGUIObject.SetActiveRecursively(false);
		StoreGUIObject.SetActiveRecursively(false);
		RoleGUIObject.SetActiveRecursively(false);
		StatsGUIObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Each value is shown as its decimal string.
	/// </summary>
	public void SetGameScore(int bestscore , int mostcoins , int fdistance , int totalcoins , int totaldis){
		PlayerBestScore.text = bestscore.ToString();
		PlayerMostCoins.text = mostcoins.ToString();
		PlayerFarthestDistance.text = fdistance.ToString();
		PlayerTotalCoins.text = totalcoins.ToString();
		PlayerTotalDistance.text = totaldis.ToString();
	}

	//  Game UI 
	public void CoinTextShow(int coinValue){		
		// Shows the int as its decimal string.
		CoinText.text = coinValue.ToString();
	}
	
	public void ShowGameScore(float score){
		// The float is shown with its default ToString format, so decimals appear as they are.
		SoreText.text = score.ToString();
	}
	
	public void ShowGameGold(float gold){
		GoldText.text = gold.ToString();
	}
	
	public void ShowGameMeter(float meter){
	}
	
	private void SetRenderActiveRecursively(GameObject go , bool enable){
		// GetComponentsInChildren includes go itself, so its own renderer is switched too; the
		// objects stay active.
		Transform[] trans = go.GetComponentsInChildren<Transform>();
		foreach(Transform tran in trans){
			if(tran.renderer){
				tran.renderer.enabled = enable;
			}
		}
	}
	
	private void SetDefaultGUIValue(){
		if(PlayerPrefs.HasKey(GlobalVariables.BGAudioVolume)){
			BGAudioControlSlider.sliderValue = PlayerPrefsX.GetFloatArray(GlobalVariables.BGAudioVolume)[0];
		}
		
		if(PlayerPrefs.HasKey(GlobalVariables.EffectAudioVolume)){
			EffectAudioControlSlider.sliderValue = PlayerPrefsX.GetFloatArray(GlobalVariables.EffectAudioVolume)[0];
		}
		
		if(PlayerPrefs.HasKey(GlobalVariables.Sensitivity)){
			// The sensitivity slider holds the saved value minus 0.5, and SensitivitySetting adds
			// 0.5 back: a saved 1.2 shows as 0.7.
			SensitivityControlSlider.sliderValue = PlayerPrefsX.GetFloatArray(GlobalVariables.Sensitivity)[0]-0.5f;
		}
	}
	
	private void BGAudioVomumeSetting(){
		// Changes are ignored during a scene reload and in the first two seconds, so startup
		// slider updates don't overwrite saved volumes.
		if(GlobalVariables.IsReLoadScene || Time.time < 2){
			return;
		}
		float sliderValue = BGAudioControlSlider.sliderValue;
		AudioControler.BackGroundMusic.audio.volume = sliderValue;
		
		PlayerPrefsX.SetFloatArray(GlobalVariables.BGAudioVolume , new float[]{sliderValue});
	}
	
	private void EffectAudioVomumeSetting(){
		if(GlobalVariables.IsReLoadScene || Time.time < 2){
			return;
		}
		float sliderValue = EffectAudioControlSlider.sliderValue;
		
		// One slider sets the volume of all seven effect sources.
		AudioControler.GlideAudio.audio.volume = sliderValue;
		AudioControler.JumpAudio.audio.volume = sliderValue;
		AudioControler.HitGoldAudio.audio.volume = sliderValue;
		AudioControler.HitPropAudio.audio.volume = sliderValue;
		AudioControler.DeadAudio.audio.volume = sliderValue;
		AudioControler.AttackAudio.audio.volume = sliderValue;
		AudioControler.PublicAudio.audio.volume = sliderValue;
		
		PlayerPrefsX.SetFloatArray(GlobalVariables.EffectAudioVolume , new float[]{sliderValue});
	}
		
	private void SensitivitySetting(){
	
		if(GlobalVariables.IsReLoadScene || Time.time < 2){
			return;
		}
		
		float sliderValue = SensitivityControlSlider.sliderValue;
		// Example: slider 0.3 gives sensitivity 0.8, which is stored and used at once.
		sliderValue = 0.5f + sliderValue; 
		Debug.Log(sliderValue);
		GlobalVariables.SensitivityValue = sliderValue;
		PlayerPrefsX.SetFloatArray(GlobalVariables.Sensitivity , new float[]{sliderValue});
	}
	
	public int GetCurrentSelectedPlayer(){
		// Uses the same |TargetPos/2| rule as the checkboxes, so it matches the highlighted
		// character.
		return int.Parse(Mathf.Abs(TargetPos/2).ToString());
	}
	
	public void CameraInit(){
		Transform trans = Camera.mainCamera.transform;	
		Quaternion rotation = new Quaternion();
		// Sets the camera to a fixed pose, tilted 35 degrees and turned 180, before the
		// Camera_Wave clip plays.
		rotation.eulerAngles = new Vector3(35 , 180 , 0);
		trans.rotation = rotation;
		trans.position= new Vector3(0 , 8 , -15);
		Animation anim = trans.GetComponent<Animation>();
		anim.clip = anim.GetClip("Camera_Wave");
		anim.Play();
	}
	
	public void BackGroundMusicInit(){
		// Clip 0 plays outside runs and GameStart switches to clip 1, so BackGroundAudioClip needs
		// at least two entries.
		AudioControler.BackGroundMusic.clip = AudioControler.BackGroundAudioClip[0];
		AudioControler.BackGroundMusic.Play();
	}
}
