/*
 * Shows the level-failed screen, with a headline and a tip picked at random. Start first chooses
 * crash messages when "Health" is 3. It then overrides them with time-over messages when "Time" is
 * below 2. Last, it adjusts the headline and layout when the static tip text holds one of two
 * pick-up messages. Update turns Escape and button clicks into scene loads or a store page.
 */
using UnityEngine;

public class LevelFailed : MonoBehaviour 
{
	public GUITexture board;
	public GUITexture retry;
	public GUITexture moreGames;
	public GUITexture home;
	public GUIText text;
	public GUIText text_2;
	/// <summary>
	/// These are static, so they keep their last value across loads of this screen. If neither the
	/// health test nor the time test matches, the text shown is whatever they held before.
	/// </summary>
	public static string newText;
	public static string newText_2;
	private int randomNumber;
	private int randomNumber_2;
	private int randomNumber_3;
	public GUITexture[] allTextures;
	private float buildTexPageWidth = 1280;
	private float buildTexPageHeight = 800;
	
	
		void GuiTextureSizer(GUITexture guitextureName,float textureWidth,float textureHeight)
		{
			// Scales a size designed for 1280x800 to the current screen, in the same way as the
			// level-complete screen.
			guitextureName.pixelInset = new Rect(0,0,Screen.width * (textureWidth/buildTexPageWidth),Screen.height* (textureHeight/buildTexPageHeight));
		}
	
	void ShowAd()
	{
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page,2);		
	}

	void Start ()
	{
		Invoke("ShowAd",0.2f);
		// Random.Range with ints excludes the maximum, so this picks 0 to 5, one for each crash tip.
		randomNumber = Random.Range(0,6);
		// Picks 0 to 2, one for each time-over tip.
		randomNumber_2 = Random.Range(0,3);
		// Random.Range(0,1) with ints returns 0 every time.
		randomNumber_3 = Random.Range(0,1);
		//Size
		allTextures = transform.GetComponentsInChildren<GUITexture>();
		// Each texture's current inset size is treated as its design size, so this must run once
		// only.
		for(int i = 0; i<allTextures.Length;i++)
		{
			GuiTextureSizer(allTextures[i],allTextures[i].pixelInset.width,allTextures[i].pixelInset.height);
		}
		
				//	font size
		text.fontSize = Screen.width / 30;
		text_2.fontSize = Screen.width / 25;

		if(PlayerPrefs.GetInt("Health") == 3)
		{
			if(randomNumber == 0)
			{
				newText_2 = "Crashed";
				text_2.transform.position = new Vector3(0.43f,0.67f,10);
				newText = "Drive smart and avoid crashing!";
				// The x position is set separately for each message, so each line has its own
				// starting point.
				text.transform.position = new Vector3(0.31f,0.5f,10);
			}
			else if(randomNumber == 1)
			{
				newText_2 = "Crashed";
				text_2.transform.position = new Vector3(0.43f,0.67f,10);				
				newText = "Your destination is reward for safe driving!";
				text.transform.position = new Vector3(0.245f,0.5f,10);
			}
			else if(randomNumber == 2)
			{
				newText_2 = "Damaged";
				text_2.transform.position = new Vector3(0.43f,0.67f,10);				
				newText = "Careful driving will help you reach on time!";
				text.transform.position = new Vector3(0.245f,0.5f,10);
			}
			else if(randomNumber == 3)
			{
				newText_2 = "Damaged";
				text_2.transform.position = new Vector3(0.43f,0.67f,10);				
				newText = "Drive safe and avoid crashing!";
				text.transform.position = new Vector3(0.315f,0.5f,10);
			}
			else if(randomNumber == 4)
			{
				newText_2 = "Repair";
				text_2.transform.position = new Vector3(0.445f,0.67f,10);				
				newText = "Drive carefully and drop passengers safe!";
				text.transform.position = new Vector3(0.28f,0.5f,10);
			}
			else if(randomNumber == 5)
			{
				newText_2 = "Repair";
				text_2.transform.position = new Vector3(0.445f,0.67f,10);				
				newText = "Avoid crashing and be the safe driver!";
				text.transform.position = new Vector3(0.28f,0.5f,10);
			}
		}
		
		// This test runs after the health test, so when both match, a time-over message replaces
		// the crash message.
		if(PlayerPrefs.GetInt("Time") < 2)
		{
			if(randomNumber_2 == 0)
			{
				newText_2 = "Time Over";
				text_2.transform.position = new Vector3(0.42f,0.67f,10);				
				newText = "Hurry Up. Drive as fast as you can!";
				text.transform.position = new Vector3(0.3f,0.5f,10);
			}
			else if(randomNumber_2 == 1)
			{
				newText_2 = "Time Over";
				text_2.transform.position = new Vector3(0.42f,0.67f,10);								
				newText = "Is it a great feeling to be a slow driver?";
				text.transform.position = new Vector3(0.27f,0.5f,10);
			}
			else if(randomNumber_2 == 2)
			{
				newText_2 = "Time Over";
				text_2.transform.position = new Vector3(0.42f,0.67f,10);								
				newText = "You need to hurry up before time up!";
				text.transform.position = new Vector3(0.275f,0.5f,10);
			}			
		}
		
		// These are exact string matches on the static tip. They change only the headline and the
		// layout, and keep the tip text itself.
		if(newText == "You missed a pick up!")
		{
			newText_2 = "Pick up Missed";
			text_2.transform.position = new Vector3(0.385f,0.67f,10);								

			text.transform.position = new Vector3(0.375f,0.55f,10);//Missed
		}
		else if(newText == "Children are waiting, never miss your pick-up")
		{
			newText_2 = "Pick up Missed";
			text_2.transform.position = new Vector3(0.385f,0.67f,10);								

			text.transform.position = new Vector3(0.235f,0.55f,10);//children
		}
		text.GetComponent<GUIText>().text = newText;
		text_2.GetComponent<GUIText>().text = newText_2;		
		Positions();
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{		
			Menu.menuNumber =2;
			Application.LoadLevel("MenuManager");
		}
		if(retry.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			// Retry loads the Loading scene without changing Loading.levelName, so the last scene
			// name stored there is loaded again.
			Application.LoadLevel("Loading");
		}
		if(moreGames.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Application.OpenURL("market://search?q=pub:Example Publisher");
			
			print("moregames");
		}
		if(home.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			Menu.menuNumber =1;
			Application.LoadLevel("Loading");
			Loading.levelName = "MenuManager";
		}
	}
	void Positions ()
	{
		board.transform.position = new Vector3(0.15f,0.15f,0);
		retry.transform.position = new Vector3(0.46f,0.15f,5);
		moreGames.transform.position = new Vector3(0.65f,0.15f,5);	
		home.transform.position = new Vector3(0.27f,0.15f,5);
	}
}
