/*
 * Instance holds the last awakened copy; sharing opens a Facebook page for the store listing.
 */
using UnityEngine;

public class FBMainMenu : MonoBehaviour
{
	public static FBMainMenu Instance;

	void Awake()
	{
		Instance = this;
	}

	public void ShareLevelCompleteNormal()
	{
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.game");
	}
}
