/*
 * Shows the level-complete result screen, saving rewards and animating a score readout, buttons
 * and stars. Start runs once. It adds the coin and score rewards to PlayerPrefs and scales and
 * places every child texture off screen. Then it either shows a one-time rate prompt or starts
 * TweenLevelComplete, which slides everything into view. Update then counts the on-screen numbers
 * up toward the stored totals a step per frame and turns clicks into scene loads. The star count
 * depends on the same "Time" value that sets the score bonus.
 */
using UnityEngine;
public class LevelComplete : MonoBehaviour 
{
	public GUITexture board;
	public GUITexture retry;
	public GUITexture next; 
	public GUITexture home;
	public GUITexture facebook;
	//Score Bonus
	public GUIText scoreBonus;
	public GUIText levelScore;
	public GUIText totalScore;
	public GUIText totalCoins;
	/// <summary>
	/// Each value has a twin ending in "_i": the plain one is the target and the "_i" one is the
	/// number shown, which Update raises a step per frame until it reaches the target.
	/// </summary>
	private int score_Bonus;
	private int level_Score;
	private int total_Score;
	private int total_Coins;
	private int score_Bonus_i;
	private int level_Score_i;
	private int total_Score_i;
	private int total_Coins_i; 
	//Stars
	public GUITexture star_1;
	public GUITexture star_2;
	public GUITexture star_3;
	public GUITexture star_Shdw1;
	public GUITexture star_Shdw2;
	public GUITexture star_Shdw3;
	//RateUs
	public GUITexture ratePop;
	public GUITexture yes;
	public GUITexture no;
	//CurrentLevel Number
	private int CurrentLevel;
	//Size
	public GUITexture[] allTextures;	
	private bool isLevel3;

	/// <summary>
	/// The reference resolution that every editor pixel size in this screen is designed for.
	/// </summary>
	private float buildTexPageWidth = 1280;
	private float buildTexPageHeight = 800;
	//--//
	void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight)
		{
			// Turns a size laid out for 1280x800 into the same fraction of the current screen and
			// resets the inset origin to 0,0. For example, a 200 by 100 texture becomes 300 by 150
			// on a 1920x1200 screen.
			guitextureName.pixelInset = new Rect(0,0,Screen.width * (textureWidth/buildTexPageWidth),Screen.height* (textureHeight/buildTexPageHeight));
		}

	
	void ShowAd()
	{
		if(gameConfigs.mee != null)
		{
			// The call runs only when gameConfigs.mee is set.
			gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page,2); 
		}
	}
	
	
	void  Start ()
	{
	
		// All three stars fade to alpha 0 first, so that the fade-to-1 tweens in
		// TweenLevelComplete make them appear.
		iTween.FadeTo(star_1.gameObject,iTween.Hash("alpha",0,
		                                             "time",0.1,
		                                             "easetype","easeOutQuint"));	
		iTween.FadeTo(star_2.gameObject,iTween.Hash("alpha",0,
		                                             "time",0.1,
		                                             "easetype","easeOutQuint"));	
		iTween.FadeTo(star_3.gameObject,iTween.Hash("alpha",0,
		                                             "time",0.1,
		                                             "easetype","easeOutQuint"));
			
		// Delays the ad by 0.45 seconds instead of showing it during the first frame.
		Invoke("ShowAd",0.45f);

		
		//Coins
		total_Coins = PlayerPrefs.GetInt("Total_Coins");
		// The shown coin counter starts from the old stored total, so Update can count up to the
		// new one.
		total_Coins_i = PlayerPrefs.GetInt("Total_Coins");
		//Levels Unlock
		CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");
		// The first clear of a level beyond the highest unlocked one raises the unlock mark and
		// pays 10000 coins. A replay pays 5000.
		if(CurrentLevel > PlayerPrefs.GetInt("Unlock_Levels"))
		{
			//Level increment
			PlayerPrefs.SetInt("Unlock_Levels",CurrentLevel);
			//Total Coins Increment
			total_Coins += 10000;
		}
		else
			//Total Coins Increment
			total_Coins += 5000;
		//Score Bonus
		PlayerPrefs.SetInt("Total_Coins",total_Coins);
		// A higher remaining "Time" earns a smaller bonus: above 50 gives 500, 31 to 50 gives
		// 1000, and 30 or less gives 1500. The last test catches every value left over, so
		// score_Bonus is always set. For example, Time 40 gives 1000, which with the fixed 1000
		// level score adds 2000 to the stored total.
		if(PlayerPrefs.GetInt("Time") > 50)
		{
			score_Bonus = 500;
		}
		else if(PlayerPrefs.GetInt("Time") <= 50 && PlayerPrefs.GetInt("Time") > 30)
		{
			score_Bonus = 1000;		
		}
		else if(PlayerPrefs.GetInt("Time") <= 30)
		{
			score_Bonus = 1500;		
		}
		//Level Score
		level_Score = 1000;
		//Total Score
		total_Score_i = PlayerPrefs.GetInt("Total_Score");
		// total_Score_i keeps the old total for the count-up, while total_Score becomes the new
		// total that is saved and submitted.
		total_Score = PlayerPrefs.GetInt("Total_Score");
		total_Score += level_Score + score_Bonus;
		PlayerPrefs.SetInt("Total_Score",total_Score);
		
		//Size
		allTextures = transform.GetComponentsInChildren<GUITexture>();
		// Each texture's current inset size is read as its 1280x800 design size, so this loop must
		// run once only. A second pass would scale the already scaled sizes again.
		for(int i = 0; i<allTextures.Length;i++)
		{
			GuiTextureSizer(allTextures[i],allTextures[i].pixelInset.width,allTextures[i].pixelInset.height);
		}
		// Positions places the board, text and buttons off screen before any tween starts from
		// there.
		Positions();		
		// The rate prompt appears only on level 3 and only while "Rate" is still 0. The stars are
		// hidden while it is up, and the result tween waits for a Yes or No click in Update.
		if(CurrentLevel == 3 && PlayerPrefs.GetInt("Rate") == 0)
		{
			ratePop.gameObject.SetActive(true);
			yes.gameObject.SetActive(true);
			no.gameObject.SetActive(true);			
			star_1.gameObject.SetActive(false);
			star_2.gameObject.SetActive(false);
			star_3.gameObject.SetActive(false);
			star_Shdw1.gameObject.SetActive(false);
			star_Shdw2.gameObject.SetActive(false);
			star_Shdw3.gameObject.SetActive(false);
		}
		else
		{
			ratePop.gameObject.SetActive(false);
			yes.gameObject.SetActive(false);
			no.gameObject.SetActive(false);
			TweenLevelComplete();
		}

		//font Size
		scoreBonus.fontSize = Screen.width / 35;
		levelScore.fontSize = Screen.width / 35;
		totalScore.fontSize = Screen.width / 35;	
		totalCoins.fontSize = Screen.width / 35;	
		
		//Text position
		scoreBonus.transform.position = new Vector3(1.5f,0.63f,10);
		levelScore.transform.position = new Vector3(1.5f,0.56f,10);
		totalScore.transform.position = new Vector3(1.5f,0.49f,10);
		totalCoins.transform.position = new Vector3(1.5f,0.425f,10);

		//Submit Score
		Prime31.PlayGameServices.submitScore(GSConfig.LeaderBoardID, total_Score, "");
		//Achievement
		GSConfig.CheckAchievments();
	}



	void NoTrue(){
		no.gameObject.SetActive(true);
	}

	void ShowAch()
	{
		//Achievement
		GSConfig.ShowAchievements();	
	}
	void  Update (){
		//rateus
		if(yes.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) 
		   			&& yes.gameObject.activeInHierarchy)
		{
			
			// Setting "Rate" to 1 keeps the prompt from showing again on later level-3 clears.
			PlayerPrefs.SetInt("Rate",1);
			ratePop.gameObject.SetActive(false);
			yes.gameObject.SetActive(false);
			no.gameObject.SetActive(false);
			star_1.gameObject.SetActive(true);
			star_2.gameObject.SetActive(true);
			star_3.gameObject.SetActive(true);
			star_Shdw1.gameObject.SetActive(true);
			star_Shdw2.gameObject.SetActive(true);
			star_Shdw3.gameObject.SetActive(true);
			// After Yes, the result animation starts 1.2 seconds later. After No, it starts at
			// once.
			Invoke("TweenLevelComplete",1.2f);
			Application.OpenURL("market://details?id=com.example.game");
		}
		// The Yes branch above has already turned this button off, so a single click can never run
		// both branches in the same frame.
		if(no.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)
		   && no.gameObject.activeInHierarchy)
		{
			PlayerPrefs.SetInt("Rate",1);
			ratePop.gameObject.SetActive(false);
			yes.gameObject.SetActive(false);
			no.gameObject.SetActive(false);
			star_1.gameObject.SetActive(true);
			star_2.gameObject.SetActive(true);
			star_3.gameObject.SetActive(true);
			star_Shdw1.gameObject.SetActive(true);
			star_Shdw2.gameObject.SetActive(true);
			star_Shdw3.gameObject.SetActive(true);
			TweenLevelComplete();
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{		
			// Escape and the next button both go straight to the menu scene with menuNumber 2.
			Menu.menuNumber =2;
			Application.LoadLevel("MenuManager");
		}
   		//Score Bonus Increment
		if(score_Bonus_i < score_Bonus)
		{
			// Each frame adds 50 until the shown value is no longer below the target, so a 1000
			// bonus takes 20 frames. Coins step by 200. A target that is not a multiple of the
			// step ends slightly above it.
			score_Bonus_i += 50;
		}
		//Level Score Increment
		if(level_Score_i < level_Score)
		{
			level_Score_i += 50;	
		}
		//Level Score Increment
		if(total_Score_i < PlayerPrefs.GetInt("Total_Score"))
		{
			total_Score_i += 50;	
		}
		if(total_Coins_i < PlayerPrefs.GetInt("Total_Coins"))
		{
			total_Coins_i += 200;	
		}
		
		//Texts
		scoreBonus.GetComponent<GUIText>().text = ""+ score_Bonus_i;
		levelScore.GetComponent<GUIText>().text = ""+ level_Score_i;
		totalScore.GetComponent<GUIText>().text = ""+ total_Score_i;
		totalCoins.GetComponent<GUIText>().text = ""+ total_Coins_i;
		
		// These button checks do not test whether the button is active. They compare the screen
		// rectangle with the mouse position in pixels.
		if(retry.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Application.LoadLevel("Loading");
		}
		if(next.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Menu.menuNumber =2;
			Application.LoadLevel("MenuManager");
		}
		if(facebook.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			FBMainMenu.Instance.ShareLevelCompleteNormal();	
		}
		if(home.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			// Home goes through the Loading scene. Setting levelName after LoadLevel still works
			// because the scene change happens at the end of the frame.
			Menu.menuNumber =1;
			Application.LoadLevel("Loading");
			Loading.levelName = "MenuManager";
		}
	}
	//Positions
	void Positions ()
	{
		// These are viewport coordinates. A y of -1.5 is below the screen, and TweenLevelComplete
		// raises the buttons to 0.175.
		board.transform.position = new Vector3(1.5f,0.15f,0);
		retry.transform.position = new Vector3(0.45f,-1.5f,5);
		next.transform.position = new Vector3(0.65f,-1.5f,5);	
		home.transform.position = new Vector3(0.27f,-1.5f,5);
		facebook.transform.position = new Vector3(0.4f,-1.5f,10);	
		// Each star shares its x and y with a shadow. The star's larger z (10 against 5) draws it
		// above its shadow.
		star_1.transform.position = new Vector3(0.35f,0.66f,10);
		star_2.transform.position = new Vector3(0.46f,0.66f,10);
		star_3.transform.position = new Vector3(0.57f,0.66f,10);
		star_Shdw1.transform.position = new Vector3(0.35f,0.66f,5);
		star_Shdw2.transform.position = new Vector3(0.46f,0.66f,5);
		star_Shdw3.transform.position = new Vector3(0.57f,0.66f,5);
	}
	void TweenLevelComplete ()
	{
		// The star count comes from "Time": above 10 gives three stars, 6 to 10 gives two, and 5
		// or less gives one. Stars that are not earned are deactivated, leaving only their
		// shadows. The earned stars pop in one after another, 0.2 seconds apart.
		if(PlayerPrefs.GetInt("Time") > 10)
		{
			iTween.ScaleTo(star_1.gameObject,iTween.Hash("x",0,"y",0,
			                                             "time",0.4,
			                                             "delay",0.2,
			                                             "easetype","easeOutQuint"));
			iTween.FadeTo(star_1.gameObject,iTween.Hash("alpha",1,
			                                             "time",0.3,
			                                             "delay",0.2,
			                                             "easetype","easeOutQuint"));
			iTween.ScaleTo(star_2.gameObject,iTween.Hash("x",0,"y",0,
			                                             "time",0.4,
			                                             "delay",0.4,
			                                             "easetype","easeOutQuint"));
			iTween.FadeTo(star_2.gameObject,iTween.Hash("alpha",1,
			                                             "time",0.3,
			                                             "delay",0.4,
			                                             "easetype","easeOutQuint"));
			iTween.ScaleTo(star_3.gameObject,iTween.Hash("x",0,"y",0,
			                                             "time",0.4,
			                                             "delay",0.6,
			                                             "easetype","easeOutQuint"));
			iTween.FadeTo(star_3.gameObject,iTween.Hash("alpha",1,
			                                             "time",0.3,
			                                             "delay",0.6,
			                                             "easetype","easeOutQuint"));
		}
		else if(PlayerPrefs.GetInt("Time") <= 10 && PlayerPrefs.GetInt("Time") > 5)
		{
			iTween.ScaleTo(star_1.gameObject,iTween.Hash("x",0,"y",0,
			                                             "time",0.4,
			                                             "delay",0.4,
			                                             "easetype","easeOutQuint"));
			iTween.FadeTo(star_1.gameObject,iTween.Hash("alpha",1,
			                                             "time",0.3,
			                                             "delay",0.4,
			                                             "easetype","easeOutQuint"));
			iTween.ScaleTo(star_2.gameObject,iTween.Hash("x",0,"y",0,
			                                             "time",0.4,
			                                             "delay",0.6,
			                                             "easetype","easeOutQuint"));
			iTween.FadeTo(star_2.gameObject,iTween.Hash("alpha",1,
			                                             "time",0.3,
			                                             "delay",0.6,
			                                             "easetype","easeOutQuint"));
			star_3.gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Time") <= 5)
		{
			iTween.ScaleTo(star_1.gameObject,iTween.Hash("x",0,"y",0,
			                                             "time",0.4,
			                                             "delay",0.2,
			                                             "easetype","easeOutQuint"));
			iTween.FadeTo(star_1.gameObject,iTween.Hash("alpha",1,
			                                             "time",0.3,
			                                             "delay",0.2,
			                                             "easetype","easeOutQuint"));
			star_2.gameObject.SetActive(false);
			star_3.gameObject.SetActive(false);
		}
		
		// The board and the labels slide in from the right, and the buttons rise from below. Each
		// starts slightly later than the one before, 0.05 or 0.1 seconds apart.
		iTween.MoveTo(board.gameObject,iTween.Hash("x",0.12f,
		                                             "time",0.75,
		                                             "delay",0f,
		                                             "easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(scoreBonus.gameObject,iTween.Hash("x",0.53f,
		                                             "time",0.75,
		                                             "delay",0.05,
		                                             "easetype",iTween.EaseType.easeOutBack));	
		iTween.MoveTo(levelScore.gameObject,iTween.Hash("x",0.53f,
		                                             "time",0.75,
		                                             "delay",0.1,
		                                             "easetype",iTween.EaseType.easeOutBack));	
		iTween.MoveTo(totalScore.gameObject,iTween.Hash("x",0.53f,
		                                             "time",0.75,
		                                             "delay",0.15,
		                                             "easetype",iTween.EaseType.easeOutBack));	
		iTween.MoveTo(totalCoins.gameObject,iTween.Hash("x",0.53f,
		                                             "time",0.75,
		                                             "delay",0.2,
		                                             "easetype",iTween.EaseType.easeOutBack));	
		iTween.MoveTo(retry.gameObject,iTween.Hash("y",0.175f,
		                                             "time",0.75,
		                                             "delay",0.1,
		                                             "easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(next.gameObject,iTween.Hash("y",0.175f,
		                                             "time",0.75,
		                                             "delay",0.2,
		                                             "easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(home.gameObject,iTween.Hash("y",0.175f,
		                                             "time",0.75,
		                                             "delay",0.3,
		                                             "easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(facebook.gameObject,iTween.Hash("y",0.05f,
		                                             "time",0.75,
		                                             "delay",0.35,
		                                             "easetype",iTween.EaseType.easeOutBack));
	}
}
