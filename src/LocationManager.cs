/*
 * Spawns the chosen car and keeps road ahead of the player by moving seven preplaced track pieces
 * forward in three stages per 150-unit cycle, driven by PlayerMove's z. Each finished cycle raises
 * the player's speed by 0.75 and copies it to the camera. Two wave objects leapfrog each other 500
 * units ahead in the same way.
 */
using UnityEngine;


public class LocationManager : MonoBehaviour
{
    public GameObject Part01;
    public GameObject Part02;
    public GameObject Part03;
    public GameObject Part04;
    public GameObject Part05;
    public GameObject Part06;
    public GameObject Part07;
    public GameObject Wave1;
    public GameObject Wave2;

    int Counter;
    int CountCheck;

    float z;
    float WaveMove = 250;
    bool WaveCheck = true;

    public GameObject Car01;
    public GameObject Car02;
    public GameObject Car03;
    public GameObject Car04;

    private void Awake()
    {
        // Time.timeScale is global and survives scene loads, so it is reset here.
        Time.timeScale = 1;

        // A CarId outside 0 to 3 spawns no car.
        if (GameManager.Instance.CarId == 0)
        {
            Instantiate(Car01);
        }
        else if (GameManager.Instance.CarId == 1)
        {
            Instantiate(Car02);
        }
        else if (GameManager.Instance.CarId == 2)
        {
            Instantiate(Car03);
        }
        else if (GameManager.Instance.CarId == 3)
        {
            Instantiate(Car04);
        }
    }

    // Use this for initialization
    void Start () {
    }
	
	
    void Update()
    {
        z = PlayerMove.Instance.z;

        
        // With Counter at 0: at z 0, Part01 or Part02 goes to z 100; at z 50, one of Part03 to
        // Part05 goes to 150; at z 100, Part06 or Part07 goes to 200, and Counter becomes 3.
        if ((CountCheck == 0) && (z >= Counter*50))
        {
            // The int overload of Random.Range excludes its upper bound, so this yields 0 or 1.
            int RandomPart = Random.Range(0, 2);
            
            if (RandomPart == 0)
            {
                Part01.transform.position = new Vector3(0, 0, Counter * 50 + 100);
            }

            if (RandomPart == 1)
            {
                Part02.transform.position = new Vector3(0, 0, Counter * 50 + 100);
            }


            CountCheck = 1;
        }
        
        if ((CountCheck == 1) && (z >= Counter * 50 + 50))
        {
            int RandomPart = Random.Range(0, 3);

            if (RandomPart == 0)
            {
                Part03.transform.position = new Vector3(0, 0, Counter * 50 + 150); 
            }

            if (RandomPart == 1)
            {
                Part04.transform.position = new Vector3(0, 0, Counter * 50 + 150); 
            }

            if (RandomPart == 2)
            {
                Part05.transform.position = new Vector3(0, 0, Counter * 50 + 150);
            }

            CountCheck = 2;
        }

        
        if ((CountCheck == 2) && (z >= Counter * 50 + 100))
        {
            int RandomPart = Random.Range(0, 2); 
            
            if (RandomPart == 0)
            {
                Part06.transform.position = new Vector3(0, 0, Counter * 50 + 200);
            }

            if (RandomPart == 1)
            {
                Part07.transform.position = new Vector3(0, 0, Counter * 50 + 200);
            }

            // Counter counts 50-unit steps, so adding 3 moves the next cycle 150 units on,
            // matching the three pieces just placed.
            Counter = Counter + 3;
            CountCheck = 0;
            PlayerMove.Instance.speed = PlayerMove.Instance.speed + 0.75f;
            CamMove.Instance.speed = PlayerMove.Instance.speed;
        }
        


        // With WaveMove at 250, Wave1 goes to 750 when z reaches 250; at z 750, Wave2 goes to 1250
        // and WaveMove becomes 1250, so at that z Wave1 moves on to 1750.
        if ((WaveCheck == true) && (z >= WaveMove))
        {
            Wave1.transform.position = new Vector3(0, -3,WaveMove + 500);
            WaveCheck = false;
        }

        if (z >= WaveMove + 500)
        {
            Wave2.transform.position = new Vector3(0, -3, WaveMove + 1000);
            WaveMove = WaveMove + 1000;
            WaveCheck = true;
        }
    }
}
