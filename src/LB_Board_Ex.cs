/*
 * Drives a leaderboard screen through LB_ManagerBoard. Shortly after being enabled, it can submit
 * the stored online score, then requests the top list and the player's own entry. Each request
 * method re-invokes itself one second later whenever the manager call returns false, and keeps
 * doing so until a call returns true. The callbacks fill board_list with copies of the txt_list
 * template, or reuse txt_list to show the player's own line.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Board_Game;

public class LB_Board_Ex : MonoBehaviour {

	public static LB_Board_Ex instance;
	public static LB_Board_Ex In{
		get{
			return instance;
		}
	}

	public InputField test_InputScore;

	public GameObject txt_list;
	public Transform board_list;
	void OnEnable(){
		// The half-second delay postpones the first requests rather than firing them in the same
		// frame the object is enabled.
		Invoke ("add",0.5f);
	}
	public void add(){
		// A score is submitted only from the rm_game1 scene and only when score_online is above
		// zero; a missing key reads as 0 and skips it.
		if (Application.loadedLevelName == "rm_game1" && PlayerPrefs.GetInt ("score_online") > 0) {
			btnADDScoreMax ();
		}
		btnGetTOP ();
		btnGetUUID_Score ();
	}

	void Awake(){
		instance = this;

	}

	public void TestAddScoreMax(){
		// Submits a test entry named "test" plus a random number from 0 to 99; float.Parse throws
		// if the input field does not hold a number.
		if (!LB_ManagerBoard.In.addScore ("addscore", "test"+Random.RandomRange(0,100), float.Parse (test_InputScore.text), CallBackAdd)) {
			Invoke ("TestAddScoreMax", 1);
		}
	}

	public void btnADDScoreMax(){
		if (!LB_ManagerBoard.In.addScore ("addscore", PlayerPrefs.GetString ("name"), PlayerPrefs.GetInt ("score_online"), CallBackAdd)) {
			Invoke ("btnADDScoreMax", 1);
		}
	}
	public void btnADDScoreMin(){
		
		if (!LB_ManagerBoard.In.addScore ("addscoremin", PlayerPrefs.GetString ("name"), PlayerPrefs.GetInt ("score_online"), CallBackAdd)) {
			Invoke ("btnADDScoreMin", 1);
		}
	}

	public void btnGetUUID_Score(){
		if (!LB_ManagerBoard.In.getUUID_Score ("BoardUserMax",0,CallBackGetBoardUserRank)) {
			Invoke ("btnGetUUID_Score", 1);
		}
	}

	public void btnGetTOP(){
		if (!LB_ManagerBoard.In.getScore ("BoardMax", 10,0, CallBackGetBoard)) {
			Invoke ("btnGetTOP", 1);
		}
	}
	void CallBackGetBoardUserRank(string board_ ,List<string> board_rank,List<string> board_name,List<string> board_score,List<string> board_uuid, bool bool_send ) {

		// Only the first returned entry is shown, tinted yellow to mark it as the player's.
		if (bool_send && board_rank.Count>0) {
			txt_list.active = true;
			txt_list.GetComponentInChildren<Text> ().text = "Me. :" + board_name[0] + " - " + board_score[0];
			txt_list.GetComponentInChildren<Text> ().color = Color.yellow;
			Debug.Log ("Nmae:" + board_name[0] + ":Score: " + board_score[0] + ": UUID:" + board_uuid[0]);
		}
	}
	void CallBackGetBoard(string board_  ,List<string> board_name, List<string> board_score, List<string> board_uuid, bool bool_send ) {
		if (bool_send) {
			Debug.Log (board_);
			// The template is hidden before cloning, so each clone starts inactive and is
			// activated once it has been filled in.
			txt_list.active = false;
			// Starting at index 1 keeps the first child of board_list; rows from an earlier fetch
			// are removed. Destroy takes effect at the end of the frame, so childCount does not
			// shrink during this loop.
			for (int i = 1; i < board_list.transform.childCount; i++) {
				Destroy (board_list.transform.GetChild (i).gameObject);
			}
			for (int i = 0; i < board_name.Count; i++) {
				GameObject obj = Instantiate (txt_list);
				obj.transform.SetParent (board_list.transform,false);
				// Ranks come from list position, so index 0 is shown as "#1".
				obj.GetComponentInChildren<Text>().text = ("#" + (i+1)+". :" + board_name [i] +" - "+ board_score [i]);
				obj.GetComponentInChildren<Text> ().color = Color.white;
				obj.active = true;

				Debug.Log(board_ + "Nmae:" + board_name [i] + ":Score: " + board_score [i] + ": UUID:" + board_uuid [i] );
			}
		} else {
			Debug.Log ("Error Get!");
		}
	}
	void CallBackAdd(bool bool_send){
		if (bool_send) {

			Debug.Log ("Call : Add");
		}else {

			Debug.Log ("Call : Error");
		}
	}
}
