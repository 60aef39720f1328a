using UnityEngine;

public class WheelRotation : MonoBehaviour
{
	private float WhellAngle;

    void Update ()
    {
		WhellAngle = PlayerMove.Instance.z * 80;

		transform.rotation = Quaternion.Euler(WhellAngle, 0f, 0f);
	}
}
