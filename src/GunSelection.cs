using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Weapon shop screen. The index i picks the shown gun, and the same index selects entries in guns,
/// gunsSpecs, gunlight, prices and the "Unlocked" keys.
/// </summary>
public class GunSelection : MonoBehaviour {

	public Vector3 offset;
	public float speed = 2.5f;
	public Transform[] guns;
	public GameObject[] gunsSpecs;
	public GameObject[] gunlight;
	public int i;
	public int[] prices;
	public GameObject unlockbtn;
	public GameObject lockBtn;
	public GameObject buy1;
	public GameObject buy2;
	public GameObject buy3;
	public GameObject buy4;
	public GameObject buy5;

	public GameObject equip1;
	public GameObject equip2;
	public GameObject equip3;
	public GameObject equip4;
	public GameObject equip5;
	int currGunPrice;
	public Text price;
	public Text price2;
	public Text gold;
	public Text cash;
	public Text playerLvl;
	public Image lvlImage;
	float lvlImageFill;
	public GameObject selectbtn;
	public GameObject cashDialog;
	public GameObject storeDialog;
	public GameObject noAdsDia;
	public GameObject yesAdsDia;

	public GameObject loadingScreenBG; //loading background black screen(means panel)
	public Image fillImage;//loading bar that will fill during the loading
	int resumeGunIndex;

	public bool isGun1;
	public bool isGun2;
	public bool isGun3;
	public bool isGun4;
	public bool isGun5;


	// Use this for initialization
	void Start () {
		isGun1 = PlayerPrefs.GetInt("isGun1") == 1;
		isGun2 = PlayerPrefs.GetInt("isGun2") == 1;
		isGun3 = PlayerPrefs.GetInt("isGun3") == 1;
		isGun4 = PlayerPrefs.GetInt("isGun4") == 1;
		isGun5 = PlayerPrefs.GetInt("isGun5") == 1;
		Time.timeScale = 1;
		cashDialog.SetActive(false);
		noAdsDia.SetActive(false);
		yesAdsDia.SetActive(false);
		storeDialog.SetActive(false);
		PlayerPrefs.SetInt("FirstTime",1);
		ActiveCras(0);

		// Fill is (LockLevels + 1) / 10. For example, LockLevels 4 gives 0.5, and the bar is full
		// at LockLevels 9.
		lvlImageFill = PlayerPrefs.GetInt ("LockLevels") + 1;
		lvlImageFill = lvlImageFill / 10; //to get fill amount
		lvlImage.fillAmount = lvlImageFill;
			playerLvl.text = "Lvl " + (PlayerPrefs.GetInt ("LockLevels") + 1);
	}

	// Update is called once per frame
	void Update () {
		
		gold.text =  PlayerPrefs.GetInt("Gold").ToString();
		cash.text =  PlayerPrefs.GetInt("Cash").ToString();
		// Wraps i by one step only: -1 becomes the last gun and guns.Length becomes 0. A jump of
		// two or more past either end is not caught here.
		if (i < 0) {
			i = guns.Length-1;
		}
		if (i == guns.Length) {
			i = 0;
		}

		// A gun counts as unlocked when the "Unlocked" + i key holds i itself. For index 0 the
		// unset default 0 already matches, so gun 0 always reads as unlocked.
		currGunPrice = prices [i];
		if (currGunPrice == 0 || PlayerPrefs.GetInt ("Unlocked" + i) == i) {
			price.text = " ";
			price2.text = " ";
		}
		else {
			price2.text = "Unlock At";
			price.text = currGunPrice.ToString()+" Cash";
		}

		if (currGunPrice == 0 || PlayerPrefs.GetInt ("Unlocked" + i) == i) {
			lockBtn.SetActive (false);
			selectbtn.SetActive (true);
		}


	}

	public void FreeGold(){
		HideAllGuns();

	}

	public void Unlock(){
		// This unlock path is paid in Gold and priced from prices[i] via currGunPrice. The BuyGun
		// methods below spend Cash instead.
		if (PlayerPrefs.GetInt ("Gold") >= currGunPrice) {
			PlayerPrefs.SetInt ("Gold" , PlayerPrefs.GetInt ("Gold") - currGunPrice);
			// Stores the index as the marker, because Update compares the saved value against i.
			PlayerPrefs.SetInt ("Unlocked" + i, i);

PlayerPrefs.SetInt("unlockedLevels",0);
		} else {
			HideAllGuns();
			storeDialog.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the current gun again, since opening the dialogs hid the models through HideAllGuns.
	/// </summary>
	public void Ok(){
		ActiveCras (i);
		storeDialog.SetActive(false);
		noAdsDia.SetActive(false);
		yesAdsDia.SetActive(false);
		cashDialog.SetActive(false);
	}

	public void Select(){
		Application.LoadLevel ("LevelsSelection");
		HideAllGuns();
		// The next scene reads the chosen gun index from the "SelectedCar" key.
		PlayerPrefs.SetInt("SelectedCar",i);

	}

	public void PreviousLevel(){
		HideAllGuns();
		Application.LoadLevel ("Main Menu");
	}
	/// <summary>
	/// The loading panel and bar are shown before the load starts
	/// so they appear from the first frame.
	/// </summary>
	public void LoadTheLevel(int buildIndex){

		loadingScreenBG.SetActive(true);
		fillImage.gameObject.SetActive(true);
		StartCoroutine (LoadLevelWithRealProgressBar (buildIndex));

	}

	//this is a coroutine for laoding the level with real progress bar
	IEnumerator LoadLevelWithRealProgressBar(int buildIndex){
		ao = SceneManager.LoadSceneAsync(buildIndex); //LoadSceneAsync is a modern way to load scene. Though Application.LoadLevel is old one, but it still works!
		ao.allowSceneActivation = true; //a boolean to indicate when the game
										//will be ready to switch from current level to the new scene(true->go to the nextscene atonce)

		while (!ao.isDone) {
			fillImage.fillAmount= ao.progress; //updating the fill amount of loading bar linking with loading progress
				
		// Progress reaching 0.9 means loading has finished and only activation remains, so the bar
		// is shown as full.
		if(ao.progress == 0.9f)
		{
			fillImage.fillAmount = 1;
		}
			yield return null;
		}
	}
	//It is specially to activate the guns from the players choice and deactivate the other ones.
	public void ActiveCras(int j)
	{
		

		i = j;
		// Gun 0 and each bought gun show equip in place of the buy buttons.
		if (j == 0 || (j == 1 && isGun1) || (j == 2 && isGun2) || (j == 3 && isGun3) || (j == 4 && isGun4) || (j == 5 && isGun5)) {


			equip1.SetActive(true);
			lockBtn.SetActive(false);
			buy1.SetActive(false);
			buy2.SetActive(false);
            buy3.SetActive(false);
            buy4.SetActive(false);
            buy5.SetActive(false);
            
		}

		if (j == 1 ) {
			// The BuyGun methods save the isGun flags under their own names, and Start reads them back.
			if(isGun1 == false){
			equip1.SetActive(false);
			lockBtn.SetActive(true);
			buy1.SetActive(true);
			buy2.SetActive(false);
			buy3.SetActive(false);    
			buy4.SetActive(false);
			buy5.SetActive(false);
				}

		}

		if (j == 2 ) {

			if (isGun2 == false) {
				equip1.SetActive (false);
				lockBtn.SetActive (true);
				buy1.SetActive (false);
				buy2.SetActive (true);
				buy3.SetActive (false);
				buy4.SetActive(false);
				buy5.SetActive(false);
			}
			
		}

		if (j == 3 ) {
			if (isGun3 == false) {
				equip1.SetActive (false);
				lockBtn.SetActive (true);
				buy1.SetActive (false);
				buy2.SetActive (false);
				buy3.SetActive (true);
				buy4.SetActive(false);
				buy5.SetActive(false);
			}
		
		}
        if (j == 4)
        {
            if (isGun4 == false)
            {
                equip1.SetActive(false);
                lockBtn.SetActive(true);
                buy1.SetActive(false);
                buy2.SetActive(false);
                buy3.SetActive(false);
                buy4.SetActive(true);
                buy5.SetActive(false);
            }
        }
        if (j == 5)
        {
            if (isGun5 == false)
            {
                equip1.SetActive(false);
                lockBtn.SetActive(true);
                buy1.SetActive(false);
                buy2.SetActive(false);
                buy3.SetActive(false);
                buy4.SetActive(false);
                buy5.SetActive(true);
            }
        }
        //below is the code which will activate the gun from the player choice and deactivate the other guns
		for (int a=0; a < guns.Length; a++) {
			if (a == j) {
				guns [a].gameObject.SetActive (true);
				gunsSpecs[a].SetActive(true);
				gunlight[a].SetActive(true);
			}

			 else {
				guns [a].gameObject.SetActive (false);
				gunsSpecs[a].SetActive(false);
				gunlight[a].SetActive(false);
			}
		}
	}
	/// <summary>
	/// These fixed costs apply here and are separate from the prices array that Update displays.
	/// When cash is short, the store dialog closes and the cash dialog opens.
	/// </summary>
	public void BuyGun1(){
		if (PlayerPrefs.GetInt ("Cash") >= 600) {
			PlayerPrefs.SetInt ("Cash" , PlayerPrefs.GetInt ("Cash") - 600);
			buy1.SetActive(false);
			equip1.SetActive(true);
			lockBtn.SetActive(false);
			isGun1 = true;
			PlayerPrefs.SetInt("isGun1", 1);


		} else {
			storeDialog.SetActive(false);
			cashDialog.SetActive(true);
		}
	}
	public void BuyGun2(){
		if (PlayerPrefs.GetInt ("Cash") >= 1000) {
			PlayerPrefs.SetInt ("Cash" , PlayerPrefs.GetInt ("Cash") - 1000);
			buy2.SetActive(false);
			equip1.SetActive(true);
			lockBtn.SetActive(false);
			isGun2 = true;
			PlayerPrefs.SetInt("isGun2", 1);


		} else {
			storeDialog.SetActive(false);
			cashDialog.SetActive(true);
		}
	}
	public void BuyGun3(){
		if (PlayerPrefs.GetInt ("Cash") >= 1500) {
			PlayerPrefs.SetInt ("Cash" , PlayerPrefs.GetInt ("Cash") - 1500);
			buy3.SetActive(false);
			equip1.SetActive(true);
			lockBtn.SetActive(false);
			isGun3 = true;
			PlayerPrefs.SetInt("isGun3", 1);


		} else {
			storeDialog.SetActive(false);
			cashDialog.SetActive(true);
		}
	}
    public void BuyGun4()
    {
        if (PlayerPrefs.GetInt("Cash") >= 2500)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 2500);
            buy4.SetActive(false);
            equip1.SetActive(true);
            lockBtn.SetActive(false);
            isGun4 = true;
            PlayerPrefs.SetInt("isGun4", 1);


        }
        else
        {
            storeDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }
    public void BuyGun5()
    {
        if (PlayerPrefs.GetInt("Cash") >= 4000)
        {
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 4000);
            buy5.SetActive(false);
            equip1.SetActive(true);
            lockBtn.SetActive(false);
            isGun5 = true;
            PlayerPrefs.SetInt("isGun5", 1);


        }
        else
        {
            storeDialog.SetActive(false);
            cashDialog.SetActive(true);
        }
    }
	/// <summary>
	/// Hides only the gun models. Specs and lights stay as set until ActiveCras runs again.
	/// </summary>
	void HideAllGuns()//hides all guns when we open any ui panel
	{
		
		for (int a=0; a < guns.Length; a++) {
			
				guns [a].gameObject.SetActive (false);
			}
			}
	public void ShowStore(){//this will disable all the guns and enable store panel
		HideAllGuns();

		storeDialog.SetActive(true);
		cashDialog.SetActive(false);
	}

AsyncOperation ao;
}
