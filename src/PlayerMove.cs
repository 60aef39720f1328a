/*
 * Drives the player car: each frame it moves forward along z at speed, keeps lane x from
 * CarPosition, takes y from the Rigidbody, and ends the run when y falls below 0.3 or a trigger
 * named "Lose" is hit. Losing freezes time, spends one of two health points, updates the record
 * when beaten, banks the coins as gold and saves. Rewarded videos are requested past z 90 or 400
 * so a second chance can be offered.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public static PlayerMove Instance;

    public float speed;
    private float x, y;
    public float z;
    public int CoinsCount;
    public int CarPosition;
    private float jump_speed = 5f;
    public int CarHealth;
    private bool is_RequestedRewardVideo1 = false;
    private bool is_RequestedRewardVideo2 = false;
    public float Unkillable;

    void Start()
    {
        Instance = this;
        CamMove.Instance.speed = speed;
        CarHealth = 2;
        
        is_RequestedRewardVideo1 = false;
        is_RequestedRewardVideo2 = false;
    }

    void Update()
    {
        // Only y comes from physics; x and z are written each frame, overriding any physics drift.
        y = GetComponent<Rigidbody>().position.y;

        if(Unkillable > 0f)
        {
            // While Unkillable counts down, the car is held at 0.5 so it cannot fall below the 0.3
            // lose height.
            if(y < 0.5) y = 0.5f;
            Unkillable -= Time.deltaTime;
        }

        transform.position = new Vector3(x, y, z);

        // The timeScale check stops Lose repeating every frame while the lose screen has time
        // frozen.
        if(y < 0.3f && Time.timeScale != 0f)
        {
            Lose();
        }

        if(is_RequestedRewardVideo1 == false && z > 90)
        {
            is_RequestedRewardVideo1 = true;

            int Rand = Random.Range(0, 30);

            // 11 of 30 rolls request a video at 90 and mark the 400-distance request done;
            // otherwise the second request waits for 400 and health above 1.
            if(Rand < 11)
            {
                is_RequestedRewardVideo2 = true;

                if(!AdMob.Instance.IsRewardedVideoLoaded())
                {
                    AdMob.Instance.RequestRewardedVideo();
                }
            }
        }

        if(is_RequestedRewardVideo2 == false && z > 400)
        {
            is_RequestedRewardVideo2 = true;

            if(CarHealth > 1)
            if(!AdMob.Instance.IsRewardedVideoLoaded())
            {
                AdMob.Instance.RequestRewardedVideo();
            }
        }

        z += Time.deltaTime * speed;
    }

    public void MoveX()
    {
        if(CarPosition == -1)
        {
            x = -1;
        }

        if(CarPosition == 0)
        {
            x = 0;
        }

        if(CarPosition == 1)
        {
            x = 1;
        }
    }

    public void Jump()
    {
        float y_velocity = GetComponent<Rigidbody>().velocity.y;

        if(y_velocity < 0.1 && y_velocity > -0.1)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0f, jump_speed, 0f);
        }
    }

    private void Lose()
    {
        Time.timeScale = 0f;
        CarHealth--;
        

        if((int)z > GameManager.Instance.MaxDistance)
        {
            GameManager.Instance.MaxDistance = (int)z;
            CarButtonManager.Instance.RecordOn();
            GameManager.Instance.VictorySound();
        } else
        {
            CarButtonManager.Instance.LoseOn();
            GameManager.Instance.GlassSound();
        }

        GameManager.Instance.Gold += CoinsCount;
        
        GameManager.Instance.Save();
    }

    void OnTriggerEnter(Collider coll)        
    {
        if (coll.gameObject.name == "Lose")
        {
            if(Unkillable <= 0)
                Lose();
        }
        
        if (coll.gameObject.name == "Coin")
        {
            CoinsCount++;
            GameManager.Instance.CoinSound();
            coll.gameObject.transform.position = new Vector3(coll.gameObject.transform.position.x, -10f, coll.gameObject.transform.position.z);
        }
    }
}
