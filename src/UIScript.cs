/*
 * Toggles pause by swapping the pause panel and the controls and setting time to 0 or 1; level
 * completion adds LevelReward to the saved PlayerCash, e.g. 200 + 1000 gives 1200.
 */
using UnityEngine;

public class UIScript : MonoBehaviour {

	public GameObject PausePanel;
	public GameObject GP_Controls;
	public GameObject LevelCompletePanel;
	public int LevelReward;

	public void PauseClick()
	{
		bool Paused = !PausePanel.activeSelf;
		PausePanel.SetActive(Paused);
		GP_Controls.SetActive(!Paused);
		Time.timeScale = Paused ? 0f : 1f;
	}

	public void LevelComplete()
	{
		PlayerPrefs.SetInt("PlayerCash", PlayerPrefs.GetInt("PlayerCash") + LevelReward);
		GP_Controls.SetActive(false);
		LevelCompletePanel.SetActive(true);
		Time.timeScale = 0f;
	}
}
