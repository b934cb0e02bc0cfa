/*
 * Runs a speaking character whose lines come from a fixed table and are typed out one character at
 * a time. The first talk shows row 0. Later clicks on the character walk through the remaining
 * rows, and clicks on the bowl or menu play row 9 or row 10. Update starts Talker through the
 * RunTalker flag, and Talker passes state back through DialogComplete, Randomnumber and setDialog.
 */
using UnityEngine;
using System.Collections;

public class MainSence : MonoBehaviour {

	/// <summary>
	/// Row drawn by the last retry, compared against a fresh random row to avoid one immediate
	/// repeat.
	/// </summary>
	private int oldnumber = 0;
	private int Randomnumber;

	private bool RunTalker = true;

	private GameObject TextTalk;
	private GameObject Btn_WhatEver;
	private GameObject Man;

	private TextMesh TM_TextTalk;

	public float DialogSpeed = 0.05f;
	private bool RunOnce = true;
	private bool DialogComplete = true;
	private string setDialog = string.Empty;

	/// <summary>
	/// Each row is one talk of up to four lines, and a talk stops at its first empty cell, so row 9
	/// shows two lines and row 10 shows one; rows 0 to 8 are the normal pool.
	/// </summary>
	private string[,] DialogMans = new string[,]{
		{	"วันนี้อยากกินอะไรจ๊ะ ?"	,string.Empty			,string.Empty	,string.Empty	},
		{	"อาหารที่นี่แพงหน่อยนะ"		,"ตอนนี้เขาจะขึ้นภาษีน่ะ"	,string.Empty	,string.Empty		},
		{	"หลังร้านป้ามีรถดำน้ำนะ"	,string.Empty			,string.Empty	,string.Empty		},
		{	"นี่ก็ตี 3 แล้ว"		,"ไปกินไอติมด้วยกันไหม ?"	,string.Empty	,string.Empty		},
		{	"ถ้าป้าทำอาหารผิด"		,"ป้าขอโทษนะ"		,"พอดีป้ารู้เท่าไม่ถึงการณ์"		,string.Empty	},
		{	"อกไก่ต้องมีคนหมัก"		,"อกหักต้องมีคนใหม่"	,string.Empty	,string.Empty		},
		{	"ร้านป้ามีไข่ดาวนะ"		,"ดาวน์น้อยผ่อน 0%"		,string.Empty	,string.Empty	},
		{	"บิ๊กไบท์ ร้านป้าก็มีนะ"	,"ป้าขี่ไปจ่ายตลาดประจำ"		,string.Empty	,string.Empty	},
		{	"ป้าเพิ่งตกแต่งร้านใหม่"	,"แค่ค่าตกแต่งไฟ"		,"ก็ 30 ล้านแล้ว"		,string.Empty	},
		{	"อย่าแตะ !"			,"กราบจานป้า !!"	,string.Empty	,"อย่าหยิบนะหนู"	},
		{	"เมนูนี้ป้าทำมาดูเอง"		,string.Empty			,string.Empty	,null		}
	};

	// Use this for initialization
	void Start () {
		// For this 11 by 4 table these print 2, 10, 3, 0 and 0.
		Debug.Log(DialogMans.Rank);
		Debug.Log(DialogMans.GetUpperBound(0));
		Debug.Log(DialogMans.GetUpperBound(1));
		Debug.Log(DialogMans.GetLowerBound(0));
		Debug.Log(DialogMans.GetLowerBound(1));

		TextTalk = GameObject.Find("TextTalk");
		TM_TextTalk = TextTalk.GetComponent<TextMesh>();
		TM_TextTalk.text = string.Empty;
		Btn_WhatEver = GameObject.Find("Btn_WhatEver");
		Man = GameObject.Find("Man");

	}
	
	// Update is called once per frame
	void Update () {
		if (RunTalker) 
		{

			StartCoroutine(Talker());
			RunTalker = false;
		}

		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit2D hit = 	Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if(hit.collider != null)
			{
				Debug.Log(hit.transform.gameObject.name);
				if(hit.transform.gameObject.name== "Btn_WhatEver")
				{
					Check_Button(true);
				}
				else if(hit.transform.gameObject.name == "Ms.Man")
				{
					RunTalker = true;
				}
				else if(hit.transform.gameObject.name == "Bowl")
				{
					// Gated on DialogComplete so a bowl or menu click cannot start a second Talker
					// mid-speech; clicks on the character are blocked instead by disabling its
					// collider while it types.
					if(DialogComplete)
					{
						setDialog = DialogMans[9,0];
						RunTalker = true;
					}
				}
				else if(hit.transform.gameObject.name == "Menu")
				{
					if(DialogComplete)
					{
						setDialog = DialogMans[10,0];
						RunTalker = true;
					}
				}
			}
		}

	}

	IEnumerator Talker(){

		if (RunOnce) {
			yield return new WaitForSeconds(0.6f);
		}

		string FullDialog = string.Empty;
		string CurrentDialog = string.Empty;

		// Once the row reaches 9 or more, for example 10 after the menu talk, a new row is drawn
		// from 0 to 8, with one retry if it equals oldnumber.
		if(Randomnumber >= DialogMans.GetLength(0)-2)
		{ 
			Randomnumber = Random.Range(0,DialogMans.GetLength(0)-2);
			if (Randomnumber == oldnumber) 
			{
				Randomnumber = Random.Range(0,DialogMans.GetLength(0)-2);
				oldnumber = Randomnumber;
			}
		}

		int CountDialog = 0;
		DialogComplete = false;

		while (CountDialog <= DialogMans.GetUpperBound(1)) 
		{
			FullDialog = string.Empty;
			CurrentDialog = string.Empty;
			// The emptiness test reads the current row, so the first line of a bowl or menu
			// request is checked against the previous row before Randomnumber switches to 9 or 10.
			if(DialogMans[Randomnumber,CountDialog] != string.Empty){
				if(RunOnce)
				{
					FullDialog = DialogMans[0,CountDialog];
				}
				else if(setDialog == DialogMans[9,0])
				{
					FullDialog = DialogMans[9,CountDialog];
					Randomnumber = 9;
				}
				else if(setDialog == DialogMans[10,0])
				{
					FullDialog = DialogMans[10,CountDialog];
					Randomnumber = 10;
				}
				else{
					FullDialog = DialogMans[Randomnumber,CountDialog];
				}
			}
			else
			{
				DialogComplete=true;
				break;
			}
						// At the default DialogSpeed of 0.05, a ten-character line takes 0.5 s to
						// type.
						for (int i = 0; i < FullDialog.Length; i++) 
						{
							Man.GetComponent<Animator>().SetBool("Talk",true);
							GameObject.Find("Ms.Man").GetComponent<BoxCollider2D>().enabled = false;
							CurrentDialog += FullDialog[i];
							TM_TextTalk.text = CurrentDialog;
							yield return new WaitForSeconds(DialogSpeed);
						}
			Man.GetComponent<Animator>().SetBool("Talk",false);

			if(!RunOnce)
			{
				yield return new WaitForSeconds(0.5f);
			}
			CountDialog++;
		}

		if(DialogComplete)
		{
			Man.GetComponent<Animator>().SetBool("Talk",false);
			GameObject.Find("Ms.Man").GetComponent<BoxCollider2D>().enabled = true;
			setDialog = string.Empty;
			// Moves on to the next row for the next click, so rows play in order until the index
			// reaches 9 and a random row is drawn.
			Randomnumber++;
		}
		if(RunOnce)
		{
			Btn_WhatEver.GetComponent<Animation>().Play();
			RunOnce = false;
		}
	}

	public void Check_Button (bool Check) {
		if(Check)
		{
			Application.LoadLevel(2);
		}
	}

}
