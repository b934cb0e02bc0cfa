/*
 * Waits 1.5 seconds after the first frame, then loads the scene named "Main Sence"; the flag keeps
 * the coroutine from starting twice.
 */
using UnityEngine;
using System.Collections;

public class IntroScript : MonoBehaviour {

	private bool run = true;

	void Start () {
	
	}
	

	void Update () {
		if(run)
		{
			StartCoroutine(NextSence());

			run = false;
		}
	}

	IEnumerator NextSence (){
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel("Main Sence");
	}
}
