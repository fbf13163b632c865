/*
 * On click, opens the achievements view through GoogleGPGS.
 */
using UnityEngine;

public class ShowAchievementsButton : MonoBehaviour 
{
	private void OnClick()
	{
		GoogleGPGS.Instance().ShowAchievements();
	}	
}
