/*
 * Main menu and car shop handlers. The shop browses cars by a local CarId that wraps around
 * GameManager.CarAmount, updating the picture, price text, lock overlay and buy button; the chosen
 * car is committed to GameManager only on ShopOff and only if owned, otherwise the car held on
 * entry is restored. Buying deducts gold and saves at once. Three admin methods reset the record,
 * relock cars 1–3 or add 1000 gold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuButtons : MonoBehaviour
{
    public GameObject Shop;
	public GameObject Lock;
	public GameObject SoundButton;
	public GameObject Car;
	public GameObject BuyButton;

	private Image SoundImage;
	private Image CarImage;

	public Sprite SoundOn;
	public Sprite SoundOff;

	public Sprite Car01;
	public Sprite Car02;
	public Sprite Car03;
	public Sprite Car04;

	private int CarId;
	/// <summary>
	/// Car selected when the shop opened, restored on exit if the browsed car is not owned.
	/// </summary>
	private int CarIdEnter;

	void Start ()
	{
		SoundImage = SoundButton.GetComponent<Image>();
		CarImage = Car.GetComponent<Image>();

		// Only the off state changes the sprite here; otherwise the image keeps its editor sprite.
		if(GameManager.Instance.is_sound == 0)
		{
			SoundImage.sprite = SoundOff;
		}

		CarId = GameManager.Instance.CarId;
		CarImageChange();
	}

	public void LoadLevel()
	{
		GameManager.Instance.ClickSound();

		SceneManager.LoadScene("Scene01");
	}

	public void Exit()
	{
		GameManager.Instance.ClickSound();

		Application.Quit();
	}

	public void ShopOn()
	{
		CarIdEnter = GameManager.Instance.CarId;

		Shop.SetActive(true);

		CarId = GameManager.Instance.CarId;
		CarImageChange();
		CarCostText.Instance.CarCost = GameManager.Instance.CarCost[CarId];
		HideBuyButton();

		GameManager.Instance.ClickSound();
	}

	public void ShopOff()
	{
		Shop.SetActive(false);
		Lock.SetActive(false);

		// CarBuy holds 1 for owned cars; e.g. entering on car 0 and browsing to unowned car 2
		// restores 0.
		if(GameManager.Instance.CarBuy[CarId] == 1)
		{
			GameManager.Instance.CarId = CarId;
		} else
		{
			GameManager.Instance.CarId = CarIdEnter;
			CarId = CarIdEnter;
		}

		CarImageChange();
		GameManager.Instance.Save();

		GameManager.Instance.ClickSound();
	}

	public void SoundOffOn()
	{
		if(GameManager.Instance.is_sound == 0)
        {
            GameManager.Instance.is_sound = 1;
            SoundImage.sprite = SoundOn;
        } else
        {
            GameManager.Instance.is_sound = 0;
            SoundImage.sprite = SoundOff;
        }

		GameManager.Instance.PlaySound();
		GameManager.Instance.ClickSound();
	}

	public void CarSelectLeft()
	{
		CarId--;

		// Wraps from the first car to the last, e.g. 0 becomes CarAmount-1.
		if(CarId == -1)
		{
			CarId = GameManager.Instance.CarAmount-1;
		}

		CarImageChange();
		CarCostText.Instance.CarCost = GameManager.Instance.CarCost[CarId];

		HideBuyButton();

		if(GameManager.Instance.CarBuy[CarId] == 1)
        {
            Lock.SetActive(false);
        } else 
        {
        	Lock.SetActive(true);
        }

        GameManager.Instance.ClickSound();
	}

	public void CarSelectRight()
	{
		CarId++;

		// Wraps past the last car back to 0.
		if(CarId == GameManager.Instance.CarAmount)
		{
			CarId = 0;
		}

		CarImageChange();
		CarCostText.Instance.CarCost = GameManager.Instance.CarCost[CarId];

		HideBuyButton();

		if(GameManager.Instance.CarBuy[CarId] == 1)
        {
            Lock.SetActive(false);
        } else 
        {
        	Lock.SetActive(true);
        }

        GameManager.Instance.ClickSound();
	}

	public void BuyCar()
	{
		// Gold equal to the price is enough; on failure nothing changes and no sound plays.
		if(GameManager.Instance.Gold >= GameManager.Instance.CarCost[CarId])
		{
			GameManager.Instance.CarBuy[CarId] = 1;
			HideBuyButton();
			GameManager.Instance.Gold = GameManager.Instance.Gold - GameManager.Instance.CarCost[CarId];
			
			// Saves immediately, without waiting for ShopOff.
			GameManager.Instance.Save();
			GameManager.Instance.SaveCar();

			Lock.SetActive(false);

			GameManager.Instance.CoinSound();
		}
	}

	private void CarImageChange()
	{
		// Ids outside 0–3 leave the current sprite.
		if(CarId == 0)
		{
			CarImage.sprite = Car01;
		}

		if(CarId == 1)
		{
			CarImage.sprite = Car02;
		}

		if(CarId == 2)
		{
			CarImage.sprite = Car03;
		}

		if(CarId == 3)
		{
			CarImage.sprite = Car04;
		}
	}

	private void HideBuyButton()
	{
		// The buy button shows only for cars whose CarBuy flag is 0.
		if(GameManager.Instance.CarBuy[CarId] == 0)
		{
			BuyButton.SetActive(true);
		} else
		{
			BuyButton.SetActive(false);
		}
	}

	public void AdminRecord()
	{
		GameManager.Instance.MaxDistance = 0;
		GameManager.Instance.Save();
	}

	public void AdminCars()
	{
		// Car 0 is not relocked, so it stays owned and becomes the selection.
		GameManager.Instance.CarId = 0;
		CarId = 0;

		GameManager.Instance.CarBuy[1] = 0;
        GameManager.Instance.CarBuy[2] = 0;
        GameManager.Instance.CarBuy[3] = 0;

        CarImageChange();

        GameManager.Instance.Save();
        GameManager.Instance.SaveCar();
	}

	public void AdminGold()
	{
		GameManager.Instance.Gold += 1000;
		GameManager.Instance.Save();
	}
}
