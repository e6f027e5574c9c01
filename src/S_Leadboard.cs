using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/* LeaderBoard SCRIPT BASE ON SCOREOID QUERY AND UNITY 3.5.x
 * scoreoid.com
 */
public class S_Leadboard : MonoBehaviour {
	public XmlDocument xmlDoc = new XmlDocument();
	
	private XmlNode root;

	// URL DEPENDING ON METHOD AND PASSED PARAMS
	private string uri;

	// BASE ADDRESS OF THE SCORE SERVICE
	public string serviceAddress = "https://www.scoreoid.com/api/";

	// COLLECTED DATA FROM SCOREBOARD AND leaderboard
	public s_leaderboardData[] topPlayers = new s_leaderboardData[5];
	private List<s_leaderboardData> leaderList = new List<s_leaderboardData>();

	// SINGLETON INSTANCE
	public static S_Leadboard S;
	
	void Awake() {
		S = this;
		// Clearing XmlResolver keeps LoadXml from fetching external resources a response refers
		// to.
		xmlDoc.XmlResolver = null;
	}
	
	void Start() {
		GetBestScores();
	}
	
	void Update() {
		if (S == null) {
			S = this;
		}
	}
	
	#region public methods
	
	private IEnumerator GetBestScore() {
		WWW www = new WWW(uri);

		yield return www;

		xmlDoc.LoadXml(www.text);

		leaderList.Clear();

		foreach (XmlNode node in xmlDoc.ChildNodes) {
			if (node.Name == "scores") {
				foreach (XmlNode playerNode in node.ChildNodes) {
					s_leaderboardData scoreData;
					scoreData = new s_leaderboardData();

					scoreData.name = playerNode.Attributes["username"].Value;
					
					XmlNode playerScore = playerNode.FirstChild;
					
					// The stored score was sent negated, so negating again restores the submitted
					// value, e.g. 120 goes out as -120 and comes back as 120.
					scoreData.score = (-1) * int.Parse(playerScore.Attributes["score"].Value);
					
					leaderList.Add(scoreData);
				}
			}
		}
		
		SortTopScores();

		// Only the first five sorted entries are copied; with fewer results, later topPlayers
		// slots keep whatever they held before.
		for (var i = 0; i < 5 && i < leaderList.Count; i ++) {
			topPlayers[i] = leaderList[i];
		}
	}
	
	private IEnumerator SendScore() {

		WWW www = new WWW(uri);
		
		yield return www;
		xmlDoc.LoadXml(www.text);

		foreach (XmlNode node in xmlDoc.ChildNodes) {
			Debug.Log(node.Name);
			if (node.Name == "success") {
				GetBestScores ();
			} else if (node.Name == "error") {
			}
		}
	}

	public void CreateHighScore() {
	}

	private IEnumerator CreateUser() {

		WWW www = new WWW(uri);

		yield return www;
		xmlDoc.LoadXml(www.text);

		foreach (XmlNode node in xmlDoc.ChildNodes) {
			Debug.Log(node.Name);
			if (node.Name == "success") {
			} else if (node.Name == "error") {
			}
		}
	}
	
	private void SortTopScores() {
		leaderList.Sort(delegate(s_leaderboardData c1, s_leaderboardData c2) {
			// Ascending order puts the smallest restored score first.
			return (int)(c1.score - c2.score);
		} );
	} 
	
	public void SendHighScore(string name, int score) {
		score *= -1;

		// GET STUFF READY FOR WWW REQUEST BASED ON PASSED PARRAMS
		uri = serviceAddress + "createScore?api_key=YOUR_API_KEY&game_id=YOUR_GAME_ID&response=XML&username=" + WWW.EscapeURL(name ?? "") + "&score=" + score;

		StartCoroutine("SendScore");
	}
	
	public void GetBestScores(){
		// GET STUFF READY FOR WWW REQUEST BASED FASTEST TIME
		uri = serviceAddress + "getBestScores?api_key=YOUR_API_KEY&game_id=YOUR_GAME_ID&response=XML";

		StartCoroutine("GetBestScore");
	}

	#endregion
}
