/*
 * Drives the player car. The forward position z grows by speed each frame, x comes from the lane
 * and y from the Rigidbody, so physics moves it only vertically. The run ends on a fall below 0.3
 * or on a trigger named "Lose"; "Coin" triggers add to the count. Other scripts read z, speed and
 * CoinsCount through Instance.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public static PlayerMove Instance = null;
    public float speed;
    private float x;
    private float y;
    public float z;
    private float jump_speed = 1.75f;
    public int CoinsCount = 0;
    public int CarPosition = 0;
    void Start()
    {
        Instance = this;
        // Sets a weak global gravity, which applies to every Rigidbody.
        Physics.gravity = new Vector3(0, -1.25f, 0);
        CamMove.Instance.speed = speed;

    }

    void Update()
    {
        float dt = Time.deltaTime;
        y = GetComponent<Rigidbody>().position.y;

        transform.position = new Vector3(x, y, z);

        // The time-scale test keeps a stopped game from calling Lose again each frame.
        if (y < 0.3f && Time.timeScale != 0)
        {
            Lose();
        }

        z += dt * speed;
    }

    public void MoveX()
    {
        if(CarPosition == -1)x = -1;
        if(CarPosition == 0)x = 0;
        if(CarPosition == 1)x = 1;
    }

    public void Jump()
    {
        float v = GetComponent<Rigidbody>().velocity.y;
        // A jump is allowed only while vertical speed is within ±0.1.
        if (v < 0.1 && v > -0.1)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(0, jump_speed, 0);
        }
    }

    private void Lose()
    {
        Time.timeScale = 0;
        if ((int)z > GameManager.Instance.MaxDistance)
        {
            GameManager.Instance.MaxDistance = (int)z;
            CarButtonManager.Instance.RecordOn();
            GameManager.Instance.VictorySound();
        }
        else
        {
            CarButtonManager.Instance.LoseOn();
            GameManager.Instance.GlassSound();
        }
        // Run coins are added to gold whatever the outcome, then saved.
        GameManager.Instance.Gold += CoinsCount;

        GameManager.Instance.Save();
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.name == "Lose")
        {
            Lose();
        }

        if(coll.gameObject.name == "Coin")
        {
            CoinsCount ++;
            GameManager.Instance.CoinSound();
            // The coin is moved down to y -10 rather than destroyed.
            coll.gameObject.transform.position = new Vector3(coll.gameObject.transform.position.x,-10,coll.gameObject.transform.position.z);
        }
    }
}
