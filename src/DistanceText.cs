/*
 * Each frame shows the run distance, PlayerMove's z truncated to an integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceText : MonoBehaviour
{
	private int Distance;
	private Text text;

	void Awake()
	{
		text = GetComponent<Text>();
	}

	void Update ()
	{
		Distance = (int)PlayerMove.Instance.z;

		text.text = "DISTANCE: " + Distance;
	}
}
