/*
 * Sets this Image's sprite once at Start from the saved GameManager CarId, mapping 0–3 to
 * Car01–Car04; other ids leave the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarImage : MonoBehaviour
{
	private Image Car;

	public Sprite Car01;
	public Sprite Car02;
	public Sprite Car03;
	public Sprite Car04;

	private int CarId;

	
	void Start ()
	{
		Car = GetComponent<Image>();

		CarId = GameManager.Instance.CarId;

		if(CarId == 0)
		{
			Car.sprite = Car01;
		}

		if(CarId == 1)
		{
			Car.sprite = Car02;
		}

		if(CarId == 2)
		{
			Car.sprite = Car03;
		}

		if(CarId == 3)
		{
			Car.sprite = Car04;
		}
	}
}
