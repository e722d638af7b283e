/*
 * Lets the app enter the Game scene only once privacy consent is stored in PlayerPrefs under
 * Privacy. With no stored value, it shows the window and polls every 0.1 s until AgreeUserPrivacy
 * sets hadPrivacy. It then saves the consent and loads the scene; declining quits the app.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreInitSceneController : MonoBehaviour {

	public GameObject userPrivacyWindow;
	[HideInInspector]
	public bool hadPrivacy;

	void Start (){
		
		if(string.IsNullOrEmpty(PlayerPrefs.GetString("Privacy"))){
			StartCoroutine(DoPrePrivacy());
		}else{
			SceneManager.LoadScene("Scenes/Game");
		}


	}
	IEnumerator DoPrePrivacy(){
		var waiter = new WaitForSeconds(0.1f);
		ShowPrivacyWindow();
		while(!hadPrivacy){
			yield return waiter;
		}
		PlayerPrefs.SetString("Privacy","1");
		yield return null;
		SceneManager.LoadScene("Scenes/Game");
	}
	public void ShowPrivacyWindow(){
		userPrivacyWindow.SetActive(true);
	}
	public void AgreeUserPrivacy(){
		userPrivacyWindow.SetActive(false);
		hadPrivacy = true;
	}
	public void DisAgreewithPrivacy(){
		 Application.Quit();
	}
	/// <summary>
	/// 0, 1 and 2 open the user, privacy and youth agreements; any other value does nothing.
	/// </summary>
	public void OpenUrl(int state)
	{
		switch(state) {
			case 0:
			    Application.OpenURL (RALBETOR.GetUserProtocolUrl ());
				break;
			case 1:
                Application.OpenURL(RALBETOR.GetPrivacyProtocolUrl());
				break;
			case 2:
                Application.OpenURL(RALBETOR.GetYouthProtocolUrl());
				break;
		}
	}
}
