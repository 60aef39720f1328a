/*
 * Moves the camera forward along z at fixed height and x, at a speed that LocationManager keeps
 * equal to the player's speed.
 */
using UnityEngine;

public class CamMove : MonoBehaviour
{
    public static CamMove Instance;
    public float speed;
    private float z = -3.5f;

    private void Awake()
    {
        Instance = this;
    }


    void Update()
    {
        transform.position = new Vector3(0, 2.5f, z);
        z = z + Time.deltaTime * speed;
    }
}
