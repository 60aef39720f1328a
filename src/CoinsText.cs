/*
 * Each frame shows the coins picked up during the current run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsText : MonoBehaviour
{
	private int Distance;
	private Text text;

	void Awake()
	{
		text = GetComponent<Text>();
	}

	void Update ()
	{
		text.text = "" + PlayerMove.Instance.CoinsCount;
	}
}
