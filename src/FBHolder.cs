using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The main menu's holder of the social network panel: logs in and opens the panel, closes it, and
/// shows the logged-in or logged-out status.
/// </summary>
public class FBHolder : MonoBehaviour {

	public GameObject fbPanel;
	public GameObject fader;
	public GameObject mainPanel;
	public GameObject bottomPanel;
	public GameObject loggedInStatus;
	public GameObject loggedOutStatus;

	/// <summary>
	/// The menu's button: logs in with read permissions first when needed; a cancelled or failed
	/// login leaves the menu as it was.
	/// </summary>
	public void OpenFBPanel () {
		if (FB.IsLoggedIn) {
			ShowFBPanel ();
			return;
		}
		List<string> permissions = new List<string> ();
		permissions.Add ("public_profile");
		FB.LogInWithReadPermissions (permissions, delegate(ILoginResult result) {
			if (FB.IsLoggedIn) {
				ShowFBPanel ();
			}
		});
	}

	void ShowFBPanel () {
		fader.SetActive (true);
		mainPanel.SetActive (false);
		bottomPanel.SetActive (false);
		fbPanel.SetActive (true);
		loggedInStatus.SetActive (true);
		loggedOutStatus.SetActive (false);
	}

	public void BackfromFBPanel () {
		fader.SetActive (false);
		mainPanel.SetActive (true);
		bottomPanel.SetActive (true);
		fbPanel.SetActive (false);
	}

	public void statsFBout () {
		loggedInStatus.SetActive (false);
		loggedOutStatus.SetActive (true);
	}
}
