/*
 * Spins the wheel 80 degrees per unit of forward distance.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour
{
	private float WheelAngle;

    void Update ()
    {
		WheelAngle = PlayerMove.Instance.z * 80;

		transform.rotation = Quaternion.Euler(WheelAngle, 0f, 0f);
	}
}
