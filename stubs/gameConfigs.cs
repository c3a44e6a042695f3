// Stand-in for the ad and native-toast plugin that the game's first scene keeps alive:
// writes each request on standard output.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public const string LEVELCOMPLETE_page = "LevelComplete";
	public const string LEVELFAIL_page = "LevelFail";

	void Awake()
	{
		mee = this;
	}

	public void runActions(string page, int action)
	{
		Debug.Log("ad plugin: page " + page + ", action " + action);
	}

	public void jarToast(string message)
	{
		Debug.Log("toast: " + message);
	}
}
