/*
 * Clicking this object's GUI texture plays a rewarded video ad. A finished view adds 100 to the
 * saved coin total and shows a toast, while an ad that isn't ready shows a wait message instead.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class VideoCoins : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	private static Action<ShowResult> db;

	// Update is called once per frame
	void Update () {
		//for touch input
		if (Input.GetMouseButtonDown(0) )
		{
			// The click counts only if the mouse position falls inside the texture's screen
			// rectangle while the object is active.
			if(GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) && gameObject.activeInHierarchy ) 
			{
				if (Advertisement.IsReady ("rewardedVideo")) {
					var options = new ShowOptions { resultCallback = ((ShowResult result) => {
						Debug.Log ("UnityAdsss=" + result.ToString ());
						// Only a Finished result pays out, so skipped or failed views add no
						// coins.
						if (result.ToString () == "Finished") {
							//rewarding part
							PlayerPrefs.SetInt ("Total_Coins", PlayerPrefs.GetInt ("Total_Coins") + 100);

							gameConfigs.mee.jarToast ("+100 coins added succesfully");

						}
					}) };
					Advertisement.Show ("rewardedVideo", options);
				}
				else
				{
					if(gameConfigs.mee)
					{
						gameConfigs.mee.jarToast ("Video is getting ready, please wait");
					}
				}
			}
		}
	}


}
