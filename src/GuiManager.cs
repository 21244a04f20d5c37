/*
 * Draws an immediate-mode test panel of buttons, each calling one GooglePlayServicesBinding method
 * with the public achievement or leaderboard id. Update recomputes button size from the current
 * screen each frame. OnGUI then lays the buttons out in a two-column grid by shifting sx right and
 * back and moving sy down one row at a time. The tog flag decides whether the top button signs in
 * or out.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour
{
	public string achievementId = string.Empty;
	public string leaderboardId = "YOUR_LEADERBOARD_ID";
	
	/// <summary>
	/// True shows Sign In and false shows Sign Out; it flips on every press, whatever the sign-in
	/// call does.
	/// </summary>
	bool tog;
	float ButtonHeight = Screen.height / 9.0f;
	float ButtonWidth =  Screen.width / 2 - 20;
	float space = 20;
	
	// Use this for initialization
	void Start()
	{
		tog = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Sizes follow the screen: 900 px tall and 1280 wide gives rows 100 high, columns 620 wide
		// (integer halving, minus 20) and gaps of about 16.7.
		ButtonHeight = Screen.height / 9.0f;
		ButtonWidth = Screen.width / 2 - 20;
		space = ButtonHeight / 6;
	}	
	
	void OnGUI()
	{
		GUI.color = Color.black;
		float sx = 10.0f;
		float sy = 10.0f;
		
		GUI.color = Color.white;
		//sign in / out
		if (tog)
		{
			// The top button is twice a column's width, so it spans both columns.
			if (GUI.Button(new Rect(sx, sy, ButtonWidth * 2, ButtonHeight), "Sign In"))
			{
				GooglePlayServicesBinding.signIn();
				tog = !tog;
			}
		}
		else
		{
			if (GUI.Button(new Rect(sx, sy, ButtonWidth * 2, ButtonHeight), "Sign Out"))
			{
				GooglePlayServicesBinding.signOut();
				tog = !tog;
			}
		}

		sy += ButtonHeight + space;
		//display achievements
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Display All Achievements"))
		{
			GooglePlayServicesBinding.displayAllAchievements();
		}

		// The right column sits one column width plus a 10 px gutter over; the matching
		// subtraction below returns to the left column.
		sx += (ButtonWidth + 10);
		//get player name
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Get Player Name"))
		{
			// The result is only logged, not drawn.
			string name = GooglePlayServicesBinding.getPlayerName();
			Debug.Log(name);
		}
		
		sx -= (ButtonWidth + 10);
		sy += ButtonHeight + space;

		//unlock achievement
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Unlock Achievement"))
		{
			GooglePlayServicesBinding.unlockAchievement(achievementId);
		}
		
		sx += (ButtonWidth + 10);
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "get variants LB"))
		{
			GooglePlayServicesBinding.getLeaderboardData(leaderboardId, 2, 0, 10);
		}
		
		sx -= (ButtonWidth + 10);
		sy += ButtonHeight + space;
		
		//increment achievement
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Increment Achievement"))
		{
			// Uses a fixed step of 1 on each press.
			GooglePlayServicesBinding.incrementAchievement(achievementId, 1);
		}
		
		sx += (ButtonWidth + 10);
		
		//get game description
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Get Game Description"))
		{
			string des = GooglePlayServicesBinding.getGameDescription();
			Debug.Log(des);
		}
		
		sx -= (ButtonWidth + 10);
		sy += ButtonHeight + space;
		
		//display leaderboard
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Display Whole Leaderboard"))
		{
			GooglePlayServicesBinding.displayAllLeaderborads();
		}
		
		sx += (ButtonWidth + 10);
		
		//recieve achievement name
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Receive Achievement Name"))
		{
			GooglePlayServicesBinding.requestAchievementNameForId(achievementId);
		}
		
		sx -= (ButtonWidth + 10);
		sy += ButtonHeight + space;
		
		//submit score
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Submit Score on Leaderboard"))
		{
			GooglePlayServicesBinding.submitScore(leaderboardId, 10);
		}
		
		sx += (ButtonWidth + 10);
		
		//recieve leaderboard name
		if (GUI.Button(new Rect(sx, sy, ButtonWidth, ButtonHeight), "Receive Leaderboard Name"))
		{
			GooglePlayServicesBinding.requestLeaderboardNameForId(leaderboardId);
		}
	}
}
