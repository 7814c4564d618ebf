/*
 * Turns the wheel 70 degrees per unit of player distance; z 2 gives 140.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour
{
    private float WheelAngle;

    void Update()
    {
        WheelAngle = PlayerMove.Instance.z * 70;
        transform.rotation = Quaternion.Euler( 0, 0,WheelAngle );
    }
}
