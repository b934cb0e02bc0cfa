/*
 * Picks a random food, shows its sprite and name, and plays a timed reveal of texts, picture, name
 * and buttons, with an ad banner at the bottom of the screen. Start caches the scene objects and
 * their starting positions. Whenever the run flag is set, Update restores those positions, rolls
 * again and restarts the reveal coroutine. A click on the change button sets the flag for another
 * roll, and the select button removes the banner and loads build index 1.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class FoodPresent : MonoBehaviour {

	public Sprite[] FoodPicture;
	public string[] FoodName;
	public int NumberFromRandom;

	/// <summary>
	/// Starting positions of the six moved objects, filled by Start and restored by Update in the
	/// same order.
	/// </summary>
	private Vector3[] OldPosition = new Vector3[6];

	private GameObject obj_Foodpicture;
	private GameObject obj_TextFood;
	private GameObject TextTop;
	private GameObject TextBottom;
	private GameObject Btn_Change;
	private GameObject Btn_Select;
	private GameObject ShowFoodName;

	/// <summary>
	/// When true, Update rolls and reveals on the next frame; it starts true so the first frame
	/// rolls.
	/// </summary>
	private bool run = true;
	/// <summary>
	/// Kept so Button_Check can hide and destroy the banner, which means ShowBanner must have run
	/// before a select click.
	/// </summary>
	private BannerView bannerAd;

	void Start () {

		TextTop 		= GameObject.Find("Text1");
		TextBottom 		= GameObject.Find("Text2");
		obj_Foodpicture = GameObject.Find("FoodPicture");
		ShowFoodName	= GameObject.Find("showFoodName");
		obj_TextFood 	= GameObject.Find("Text_Food");
		Btn_Change 		= GameObject.Find("Btn_Change");
		Btn_Select 		= GameObject.Find("Btn_Select");



		OldPosition[0] 	= TextTop.transform.position;
		OldPosition[1] 	= TextBottom.transform.position;
		OldPosition[2] 	= obj_Foodpicture.transform.position;
		OldPosition[3] 	= ShowFoodName.transform.position;
		OldPosition[4] 	= Btn_Change.transform.position;
		OldPosition[5] 	= Btn_Select.transform.position;

		ShowBanner();
	}
	

	void Update () {


		if (run) 
		{

			// The integer upper bound is exclusive, giving indices 0 to 55, so FoodPicture and
			// FoodName each need at least 56 entries.
			NumberFromRandom = Random.Range(0, 56);

			TextTop.transform.position 			= OldPosition[0];
			TextBottom.transform.position 		= OldPosition[1];
			obj_Foodpicture.transform.position 	= OldPosition[2];
			ShowFoodName.transform.position 	= OldPosition[3];
			Btn_Change.transform.position 		= OldPosition[4];
			Btn_Select.transform.position 		= OldPosition[5];

			obj_Foodpicture.GetComponent<SpriteRenderer>().sprite = FoodPicture[NumberFromRandom];
			obj_TextFood.GetComponent<TextMesh>().text 			  = FoodName[NumberFromRandom];

			StartCoroutine(showfood());

			run = false;
		}

		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit2D hit = 	Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if(hit.collider != null)
			{
				if(hit.transform.gameObject.name == "Btn_Select")
				{
					Button_Check(true);
				}
				else if(hit.transform.gameObject.name == "Btn_Change")
				{
					Button_Check(false);
				}
			}
		}
	}
	
	IEnumerator showfood ()
	{
		TextTop.GetComponent<Animation>().Play();
		TextBottom.GetComponent<Animation>().Play();

		// The delays add up: the picture starts 2.7 s, the name 3.07 s and the buttons 3.57 s
		// after the two texts start.
		yield return new WaitForSeconds(2.7f);
		obj_Foodpicture.GetComponent<Animation>().Play();

		yield return new WaitForSeconds(0.37f);
		GameObject.Find("showFoodName").GetComponent<Animation>().Play();

		yield return new WaitForSeconds(0.5f);
		GameObject.Find("Btn_Change").GetComponent<Animation>().Play();
		GameObject.Find("Btn_Select").GetComponent<Animation>().Play();

	}

	public void Button_Check (bool select) {
		if(select)
		{
			// The banner view is not part of the scene, so it is hidden and released before build
			// index 1 loads.
			bannerAd.Hide();
			bannerAd.Destroy();
			Application.LoadLevel(1);
		}
		else
		{
			run = true;
		}
	}

	private void ShowBanner()
	{
		string id = "ca-app-pub-0000000000000000/0000000000";

		AdRequest request = new AdRequest.Builder().Build();

		bannerAd = new BannerView(
			id,						 // ID
			AdSize.SmartBanner,		// Size
			AdPosition.Bottom);		// Position
		bannerAd.LoadAd(request);
	}

}
