/*
 * On click, opens the view of all leaderboards through GoogleGPGS.
 */
using UnityEngine;

public class ShowLeaderboardButton : MonoBehaviour
{
	private void OnClick()
	{
		GoogleGPGS.Instance().ShowAllLeaderboards();
	}	
}
