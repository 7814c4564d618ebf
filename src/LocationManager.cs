/*
 * Builds an endless track by moving reused pieces ahead of the player. Every 50 units of
 * PlayerMove's z, it places one random piece from the next of three groups, 100 units ahead. After
 * each third piece it raises both player and camera speed. Two water objects leapfrog ahead in the
 * same way. It also spawns the car for GameManager's CarId.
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
    public GameObject Car01;
    public GameObject Car02;
    public GameObject Car03;
    private int Counter;
    private int CountCheck;
    private float WaveMove = 250;
    private bool WaveCheck = true;
    private float z;
    
	void Awake ()
    {
        // Resets the time scale that a pause or loss left at 0 before the scene reload.
        Time.timeScale = 1;

        if (GameManager.Instance.CarId == 0)
        {
            Instantiate(Car01);
        }

        if (GameManager.Instance.CarId == 1)
        {
            Instantiate(Car02);
        }

        if (GameManager.Instance.CarId == 2)
        {
            Instantiate(Car03);
        }
    }

    void Start()
    {
        int res = Random.Range(0, 7);
        // Random.Range(0, 7) on ints returns 0 to 6, so an ad is requested on 3 of 7 outcomes.
        if (res <= 2) AdMob.Instance.RequestInterstitial();
    }
	
	void Update ()
    {
        z = PlayerMove.Instance.z;

        // Trace from Counter 0: z ≥ 0 places a piece at 100, z ≥ 50 at 150, and z ≥ 100 at 200.
        // Counter then becomes 3, and the next cycle starts at z ≥ 150.
        if (CountCheck == 0 && z >= Counter * 50)
        {
            int rand = Random.Range(0, 2);

            if(rand == 0)
            Part01.transform.position = new Vector3(0, 0, Counter*50+100);

            if(rand == 1)
            Part02.transform.position = new Vector3(0, 0, Counter*50+100);

            CountCheck = 1;
        }

        if (CountCheck == 1 && z >= Counter * 50 + 50)
        {
            int rand = Random.Range(0, 3);

            if(rand == 0)
            Part03.transform.position = new Vector3(0, 0, Counter*50+150);

            if(rand == 1)
            Part04.transform.position = new Vector3(0, 0, Counter*50+150);

            if(rand == 2)
            Part05.transform.position = new Vector3(0, 0, Counter*50+150);

            CountCheck = 2;
        }

        if (CountCheck == 2 && z >= Counter * 50 + 100)
        {
            int rand = Random.Range(0, 2);
            if (rand == 0)
                Part06.transform.position = new Vector3(0, 0, Counter * 50 + 200);

            if (rand == 1)
                Part07.transform.position = new Vector3(0, 0, Counter * 50 + 200);

            Counter+=3;
            CountCheck = 0;

            PlayerMove.Instance.speed += 0.55f;
            CamMove.Instance.speed = PlayerMove.Instance.speed;
        }

        // From WaveMove 250: z ≥ 250 moves Wave1 to 750. Then z ≥ 750 moves Wave2 to 1250 and sets
        // WaveMove to 1250, so the pair alternates.
        if (WaveCheck && z >= WaveMove)
        {
            Wave1.transform.position = new Vector3(0, -2, WaveMove + 500);
            WaveCheck = false;
        }

        if (z >= WaveMove + 500)
        {
            Wave2.transform.position = new Vector3(0, -2, WaveMove + 1000);
            WaveMove += 1000;
            WaveCheck = true;
        }
    }
}
