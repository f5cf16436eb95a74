/*
 * Shows the policy panel at start until the player accepts, which stores 1 under the POLICY key in
 * PlayerPrefs; Later only hides the panel, so it returns on the next start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrivacyPolicy : MonoBehaviour {

	public GameObject policyPanel;
	public const string isPolicy = "POLICY";    


	void Start(){


		if (GetPolicyValue ()==0) {
			policyPanel.SetActive (true);
		} else {
			policyPanel.SetActive (false);
		}
	}

	public static void SetPolicyValue(int value)
	{
		PlayerPrefs.SetInt(isPolicy, value);
	}

	public static int GetPolicyValue()
	{
		// A missing key reads as 0, so a first run shows the panel.
		return PlayerPrefs.GetInt(isPolicy, 0);
	}

	public void Accept(){
		policyPanel.SetActive (false);
		SetPolicyValue (1);
	}

	public void Later(){
		policyPanel.SetActive (false);
	}

	public void PrivacyPolicyRedirection()
	{
		Application.OpenURL("http://studio.example/privacy.html");
	}

}
