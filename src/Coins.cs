/*
 * Puts a coin that was lowered to y -10 back at its starting height once PlayerMove's z is more
 * than 4 units past the coin.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    bool IsDown = false;
    float CoinY;

    void Start()
    {
        CoinY = gameObject.transform.position.y;
    }

    void Update()
    {
        if (transform.position.y == -10 && !IsDown)
        {
            IsDown = true;
        }

        if (IsDown)
        {
            // For example, player z 14 and coin z 9.5 give 4.5, which resets the coin.
            if (PlayerMove.Instance.z - gameObject.transform.position.z > 4)
            {
                transform.position = new Vector3(gameObject.transform.position.x, CoinY, gameObject.transform.position.z);
                IsDown = false;
            }
        }
    }
}
