/*
 * Button handlers for a running game: lane moves, pause by freezing Time.timeScale, restart or
 * menu with ads, and the lose and record screens. Start sets the static Instance that
 * PlayerMove.Lose calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarButtonManager : MonoBehaviour
{
	public static CarButtonManager Instance;

	public GameObject PauseMenue;
	public GameObject LoseScreen;
	public GameObject RecordScreen;
	public GameObject WatchToPlayButton;

    void Start ()
    {
    	Instance = this;
    }

	public void MoveLeft()
    {
    	// Only 0 or 1 steps left, so CarPosition stays at or above -1.
    	if(PlayerMove.Instance.CarPosition >= 0)
    		PlayerMove.Instance.CarPosition--;
    	
        PlayerMove.Instance.MoveX();
    }

    public void MoveRight()
    {
    	if(PlayerMove.Instance.CarPosition <= 0)
    		PlayerMove.Instance.CarPosition++;

		PlayerMove.Instance.MoveX();
	}

	public void PauseOn()
	{
		PauseMenue.SetActive(true);
		Time.timeScale = 0f;

		GameManager.Instance.ClickSound();
	}

	public void PauseOff()
	{
		PauseMenue.SetActive(false);
		Time.timeScale = 1f;

		GameManager.Instance.ClickSound();
	}

	public void Restart()
	{
		GameManager.Instance.ClickSound();

		int Rand;
		
		// With health left, Rand is 0–34 and 28 of 35 values show an ad; with none, 35 skips it.
		if(PlayerMove.Instance.CarHealth >= 1)
		{
			Rand = Random.Range(0, 35);
		} else {
			Rand = 35;
		}

		if(Rand < 28)
		{
			AdMob.Instance.ShowAds();
			SceneManager.LoadScene("Scene01");
		} else {
			SceneManager.LoadScene("Scene01");
		}
	}

	public void Jump()
	{
		PlayerMove.Instance.Jump();
		
		GameManager.Instance.JumpSound();
	}

	public void MainMenu()
	{
		AdMob.Instance.ShowAds();
		SceneManager.LoadScene("MainMenu");

		GameManager.Instance.ClickSound();
	}

	public void LoseOn()
	{
		LoseScreen.SetActive(true);

		// The second-chance button needs health left, z at least 90 and a loaded rewarded video.
		if(PlayerMove.Instance.CarHealth <= 0 || PlayerMove.Instance.z < 90)
		{
			WatchToPlayButton.SetActive(false);
		} else
		{
			if(AdMob.Instance.IsRewardedVideoLoaded())
			{
				 WatchToPlayButton.SetActive(true);
			} else {
				 WatchToPlayButton.SetActive(false);
			}
		}
	}

	public void RecordOn()
	{
		RecordScreen.SetActive(true);
	}

	public void WatchToPlayFunc()
	{
		AdMob.Instance.ShowRewardedVideo();
		// Undoes the freeze set by Lose; Unkillable gives two seconds of ignored Lose triggers.
		Time.timeScale = 1f;
		LoseScreen.SetActive(false);
		PlayerMove.Instance.Unkillable = 2f;
	}

	public void Exit()
	{
		GameManager.Instance.ClickSound();

		Application.Quit();
	}

}
