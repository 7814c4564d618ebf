/*
 * Sweeps an object back and forth along x between -4 and 4 at 1 unit per second. It keeps its
 * starting height and follows the Rigidbody's current z.
 */
using UnityEngine;

public class ShipMove : MonoBehaviour
{
    private float x;
    private float y;
    private float z;

    private float speed = 1;
    // Use this for initialization
    void Start ()
    {
        x = 0;
        y = GetComponent<Rigidbody>().position.y;
    }
	
	// Update is called once per frame
	void Update ()
    {
        z = GetComponent<Rigidbody>().position.z;
        x = x + Time.deltaTime * speed;
        if ((x >= 4 && speed > 0) || (x <= -4 && speed < 0))
        {
            speed = -speed;
        }
        transform.position = new Vector3(x, y, z);
	}
}
