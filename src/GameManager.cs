/*
 * A singleton that survives scene loads and holds the sound flag, gold, best distance, selected
 * car and car ownership. On Awake it loads two plain-text files from the persistent data folder,
 * one integer per line, or creates them with defaults. It then starts the looping background
 * music. Other scripts change the fields and must call Save or SaveCar to persist them. The effect
 * methods multiply their volume by is_sound, so 0 silences them.
 */
using System.IO;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance = null;
    public int IsReturn;
    // 0 - sound off, 1 - sound on
    public int is_sound;
    public int Gold;
    public int MaxDistance;
    // index of the selected car
    public int CarId;
    public int[] CarBuy;
    public int[] CarCost;
    public int CarAmount;

    private string filePath;

    // sounds
    public AudioClip back_sound;
    public AudioClip SoundCoin;
    public AudioClip SoundGlass;
    public AudioClip SoundVictory;
    public AudioClip SoundClick;
    public AudioClip SoundJump;

    private AudioSource source;

    void Awake()
    {
        // A second copy arriving with a reloaded scene is destroyed, leaving the first one in
        // Instance.
        if (Instance == null)
            Instance = this;
        else if (Instance != this)
            Destroy (gameObject);
        DontDestroyOnLoad (gameObject);

        filePath = Application.persistentDataPath;

        // When IsReturn is 1, file loading, audio setup and car tables are all skipped.
        if (Instance.IsReturn != 1)
        {
            if (!File.Exists(filePath + "settings.xml"))
            {
                Directory.CreateDirectory(filePath);

                // The line order is fixed: sound flag, gold, best distance, car id. Save and the
                // reader below use the same order.
                StreamWriter w = new StreamWriter(filePath + "settings.xml");
                is_sound = 1;
                w.WriteLine(is_sound);
                Gold = 100;
                w.WriteLine(Gold);
                MaxDistance = 0;
                w.WriteLine(MaxDistance);
                CarId = 0;
                w.WriteLine(CarId);
                w.Close();
            } else
            {
                StreamReader w = new StreamReader(filePath + "settings.xml");
                string s = w.ReadLine();
                    is_sound = int.Parse(s);
                s = w.ReadLine();
                    Gold = int.Parse(s);
                s = w.ReadLine();
                    MaxDistance = int.Parse(s);
                s = w.ReadLine();
                    // A file with only three lines makes ReadLine return null here, so CarId falls
                    // back to 0.
                    if(s!=null)CarId = int.Parse(s);
                    if (s == null) CarId = 0;
                w.Close();
            }

            source = GetComponent<AudioSource>();
            source.clip = back_sound;
            source.Play();
            source.loop = true;
            source.volume = 0.22f;
            // The music keeps playing while muted, so PlaySound can later switch mute off.
            if(is_sound == 0)source.mute = true;

            CarAmount = 3;
            CarBuy = new int[CarAmount];
            CarCost = new int[CarAmount];
            // Car 0 is always owned and free; ownership is stored in Cars.xml only for cars 1 and
            // 2.
            CarBuy[0] = 1;
            CarCost[0] = 0;
            CarCost[1] = 200;
            CarCost[2] = 1000;

            if (!File.Exists (filePath + "Cars.xml")) {
                Directory.CreateDirectory (filePath);

                StreamWriter w = new StreamWriter (filePath + "Cars.xml");
                CarBuy [1] = 0;
                w.WriteLine (CarBuy [1]);
                CarBuy [2] = 0;
                w.WriteLine (CarBuy [2]);
                w.Close ();
            } else {
                StreamReader w = new StreamReader (filePath + "Cars.xml");
                string s = w.ReadLine ();
                CarBuy [1] = int.Parse (s);
                s = w.ReadLine ();
                CarBuy [2] = int.Parse (s);

                w.Close ();
            }
        }

    }

    /// <summary>
    /// Overwrites settings.xml in the same four-line order the loader reads.
    /// </summary>
    public void Save()
    {
        StreamWriter w = new StreamWriter(filePath + "settings.xml");
        w.WriteLine(is_sound);
        w.WriteLine(Gold);
        w.WriteLine(MaxDistance);
        w.WriteLine(CarId);
        w.Close();
    }

    public void SaveCar()
    {
        StreamWriter w = new StreamWriter(filePath + "Cars.xml");
        w.WriteLine(CarBuy[1]);
        w.WriteLine(CarBuy[2]);     
        w.Close();
    }

    public void PlaySound()
    {
        source.clip = back_sound;
        if (is_sound == 0)source.mute = true;
        else source.mute = false;
        // Persists the toggled flag immediately.
        Save();
    }

    public void CoinSound()
    {
        // With is_sound 1 the clip plays at 0.33; with 0 its volume is 0.
        source.PlayOneShot(SoundCoin, 0.33f*is_sound);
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
