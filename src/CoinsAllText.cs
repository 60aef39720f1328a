/*
 * Each frame shows the player's total gold stored in GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsAllText : MonoBehaviour
{
	private int Distance;
	private Text text;

	void Awake()
	{
		text = GetComponent<Text>();
	}

	void Update ()
	{
		text.text = "" + GameManager.Instance.Gold;
	}
}
