/*
 * Loads the scene named in the static levelName in the background and draws its progress. Start
 * sizes both bars and starts the asynchronous load. Update then stretches bar_2 and writes the
 * percentage each frame until the load is done.
 */
using UnityEngine;
public class Loading : MonoBehaviour 
{
	public static string levelName = "";
	public GUITexture bar_1;
	public GUITexture bar_2;
	public GUIText percentage;
	private AsyncOperation checkThisForProgress;
	private float diff;

	//--//
	private float buildTextureWidth = 1280;
	private float buildTextureHeight = 800;
	//--//
	void Start ()
	{
		GuiTextureResizer(bar_1,406f,20);
		GuiTextureResizer(bar_2,17,17);
		
		checkThisForProgress = Application.LoadLevelAsync(levelName);
		// The full bar width after resizing is the length bar_2 fills toward, for example 406 on a
		// 1280-wide screen.
		diff = bar_1.pixelInset.width;
		percentage.fontSize = Screen.width / 30;
	}
	
	void Update ()
	{
		// Adding 0.1 makes a progress of 0.9 read as 100%. For example, 0.45 shows 55% and sets
		// bar_2 to 0.55 * 406 ≈ 223 pixels.
		float progress = (checkThisForProgress.progress+0.1f)*100;
		progress = (float)System.Math.Round(progress,0);
		Debug.Log("Progress: " + checkThisForProgress.progress);
		if(!checkThisForProgress.isDone)
		{
			bar_2.pixelInset = new Rect(bar_2.pixelInset.x , bar_2.pixelInset.y ,((checkThisForProgress.progress+0.1f)*diff), bar_2.pixelInset.height);
			percentage.GetComponent<GUIText>().text = ""+progress+"%";
		}
	}
	//--//
	void GuiTextureResizer(GUITexture guiTextureName,float textureWidth,float textureHeight)
	{
		guiTextureName.pixelInset = new Rect(0,0,Screen.width *(textureWidth/buildTextureWidth),
		                                     Screen.height *(textureHeight/buildTextureHeight)); 
	}
	//--//
}
