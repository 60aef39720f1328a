/*
 * Each frame displays CarCost, which the shop sets through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCostText : MonoBehaviour
{
	public static CarCostText Instance;

	public int CarCost;
	private Text text;

	void Awake()
	{
		Instance = this;
		text = GetComponent<Text>();
	}

	void Update ()
	{
		text.text = "" + CarCost;
	}
}
