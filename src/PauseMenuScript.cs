/*
 * Pause, restart, exit and next-level buttons for the gameplay scene. They switch Time.timeScale
 * and GameManager.isPause and load scenes, showing an ad on restart or return home unless "INapp"
 * is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuScript : MonoBehaviour
{


    public GameObject pausePanel;
	public GameObject exitDialog;
	
	void Update () {
		
		// GetKey is true on every frame the key is held, so pausing repeats while Escape is down.
		if (Input.GetKey(KeyCode.Escape))
		{
			
			PauseButton();
			
		}
		
		}

	public void Restart()
	{

		if(PlayerPrefs.GetInt("INapp")==0)
		{
		UnityAdsHelper.instance.ShowAd();
		}
		// Time.timeScale is global and survives the scene reload, so it is reset to 1 before
		// loading.
		ResumeButton();
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

	}
	 public void PauseButton()
	 {
		 GameManager.instance.isPause = true;
		 Time.timeScale = 0;
		 pausePanel.SetActive(true);

		 
	 }
	public void Home()
	{
		exitDialog.SetActive(true);
	}
	public void ReturnTOHome()
	{
		if(PlayerPrefs.GetInt("INapp")==0)
		{
			AdmobScript.instance.ShowVideo();
		}
		SceneManager.LoadScene("MainMenu");
	}
	public void ExitDialogYesButton()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");	
	}
	public void ResumeButton()
	{
		Time.timeScale = 1;
		GameManager.instance.isPause = false;
		pausePanel.SetActive(false);

	
		
	}
	public void ExitDialogNoButton()
	{
		Time.timeScale = 0;
		exitDialog.SetActive(false);
	}
	public void NextBUtton()
	{
		// GameManager.Initialize reads the static levelIndex when the GamePlay scene starts.
		VehicleSelectionScript.levelIndex++;
		SceneManager.LoadScene("GamePlay");

	}

}
