/*
 * Holds player progress and audio in one object kept across scenes, loading them in Awake from two
 * line-based files in the persistent data folder or creating those files with defaults. The
 * settings file holds the sound flag, gold, best distance and chosen car on four lines, and the
 * cars file holds purchase flags for cars 1 to 3. Save and SaveCar rewrite those files whole. The
 * sound methods scale one-shot volumes by is_sound, so they are silent when it is 0.
 */
using UnityEngine;
using System.IO;


public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int IsReturn;
    public int is_sound;
    public int Gold;
    public int MaxDistance;
    public int CarId;
    public int[] CarBuy;
    public int[] CarCost;
    public int CarAmount;

    string filePath;

    public AudioClip back_sound;
    public AudioClip SoundCoin;
    public AudioClip SoundGlass;
    public AudioClip SoundVictory;
    public AudioClip SoundClick;
    public AudioClip SoundJump;

    AudioSource source;

    void Awake()
    {
        // singleton
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject); // не уничтожать при переходе между сценами

        filePath = Application.persistentDataPath + "/";
        // Loading and audio setup are skipped when the surviving instance's IsReturn is 1.
        if (Instance.IsReturn != 1)
        {
            if (!File.Exists(filePath + "settings" + ".xml"))           //устанавливаем всё в игре первый раз
            {
                System.IO.Directory.CreateDirectory(filePath);
                System.IO.StreamWriter sw2 = new System.IO.StreamWriter(filePath + "settings" + ".xml");
                is_sound = 1; sw2.WriteLine(1);
                Gold = 100; sw2.WriteLine(100);
                MaxDistance = 0; sw2.WriteLine(0);
                CarId = 0; sw2.WriteLine(0);
                sw2.Close();
            }
            else                       //если устанавливали
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(filePath + "settings" + ".xml");
                string s = sr.ReadLine();
                // Lines are read in the order Save writes them; a missing or non-numeric value
                // reads as 0, so a truncated file still loads.
                int.TryParse(s, out is_sound); s = sr.ReadLine();
                int.TryParse(s, out Gold); s = sr.ReadLine();
                int.TryParse(s, out MaxDistance); s = sr.ReadLine();
                if (s != null)
                {
                    int.TryParse(s, out CarId);
                }
                if (s == null)
                {
                    CarId = 0;
                }
                sr.Close();
            }

            // The music starts even when muted, so switching is_sound on later only needs to
            // unmute it.
            source = GetComponent<AudioSource>();
            source.clip = back_sound;
            source.Play();
            source.loop = true;
            source.volume = 0.22f;
            if (is_sound == 0)
            {
                source.mute = true;
            }

            // Prices are fixed in code; car 0 is always owned and free, and only the flags for
            // cars 1 to 3 are stored.
            CarAmount = 4;
            CarBuy = new int[CarAmount];
            CarCost = new int[CarAmount];
            CarBuy[0] = 1;
            CarCost[0] = 0;
            CarCost[1] = 200;
            CarCost[2] = 900;
            CarCost[3] = 1500;

            if (!File.Exists(filePath + "Cars" + ".xml"))
            {
                System.IO.Directory.CreateDirectory(filePath);
                System.IO.StreamWriter sw2 = new System.IO.StreamWriter(filePath + "Cars" + ".xml");
                CarBuy[1] = 0; sw2.WriteLine(0);
                CarBuy[2] = 0; sw2.WriteLine(0);
                CarBuy[3] = 0; sw2.WriteLine(0);
                sw2.Close();
            }
            else
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(filePath + "Cars" + ".xml");
                string s = sr.ReadLine();
                int.TryParse(s, out CarBuy[1]); s = sr.ReadLine();
                int.TryParse(s, out CarBuy[2]); s = sr.ReadLine();
                // A missing or non-numeric line leaves that car unbought instead of throwing.
                if (s != null)
                {
                    int.TryParse(s, out CarBuy[3]);
                }
                if (s == null)
                {
                    CarBuy[3] = 0;
                }
                sr.Close();
            }
        }
    }

    /// <summary>
    /// The write order must match the reads in Awake, because the file is read by position.
    /// </summary>
    public void Save()	//сохраняем данные
    {
        System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath + "settings" + ".xml");
        sw.WriteLine(is_sound);
        sw.WriteLine(Gold);
        sw.WriteLine(MaxDistance);
        sw.WriteLine(CarId);
        sw.Close();
    }

    /// <summary>
    /// Car 0 is not written, since Awake sets its flag to 1 on every launch.
    /// </summary>
    public void SaveCar()
    {
        System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath + "Cars" + ".xml");
        sw.WriteLine(CarBuy[1]);
        sw.WriteLine(CarBuy[2]);
        sw.WriteLine(CarBuy[3]);
        sw.Close();
    }


    /// <summary>
    /// Applies is_sound, as already set by the caller, to the mute flag and then persists it.
    /// </summary>
    public void PlaySound()		//включаем или выключаем звук
    {
        source.clip = back_sound;
        if (is_sound == 0)		//выключить
        {
            source.mute = true;
        }
        else						//включить
        {
            source.mute = false;
        }

        Save();
    }

    public void CoinSound()
    {
        // With is_sound at 1 this plays at 0.33, and at 0 it plays at zero volume; any other value
        // would scale the volume.
        source.PlayOneShot(SoundCoin, 0.33f * is_sound);
    }

    public void GlassSound()
    {
        source.PlayOneShot(SoundGlass, 0.5f * is_sound);
    }

    public void ClickSound()
    {
        source.PlayOneShot(SoundClick, 0.5f * is_sound);
    }

    public void VictorySound()
    {
        source.PlayOneShot(SoundVictory, 0.75f * is_sound);
    }

    public void JumpSound()
    {
        source.PlayOneShot(SoundJump, 1.15f * is_sound);
    }


}
