/*
 * Returns a coin to its starting height once it has been moved to y of exactly -10 and the player
 * has gone more than 3 units past it along z.
 */
using UnityEngine;

public class Coins : MonoBehaviour {
    
    bool IsDown;
    float CoinY;

    // Use this for initialization
    void Start () {
        // Stored once so the coin can be restored to this height.
        CoinY = gameObject.transform.position.y;
    }

    // Update is called once per frame
    void Update () {
        if ((transform.position.y == -10f) && (IsDown == false))
        {
            IsDown = true;
        }

        if (IsDown == true)
        {
            if (PlayerMove.Instance.z - gameObject.transform.position.z > 3)
            {
                transform.position = new Vector3(gameObject.transform.position.x, CoinY, gameObject.transform.position.z);
                IsDown = false;
            }
        }
    }
}
