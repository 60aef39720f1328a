/*
 * Each frame shows the best distance saved in GameManager as the record.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxDistanceText : MonoBehaviour
{
	private int Record;
	private Text text;

	void Awake()
	{
		text = GetComponent<Text>();
	}

	void Update ()
	{
		Record = GameManager.Instance.MaxDistance;

		text.text = "RECORD: " + Record;
	}
}
