/*
 * Moves the camera along z at speed units per second, holding x at 0 and y at 2.7.
 */
using UnityEngine;

public class CamMove : MonoBehaviour
{
    public static CamMove Instance = null;

    public float speed;
    float z = -4.5f;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        gameObject.transform.position = new Vector3(0, 2.7f, z);
        z += Time.deltaTime * speed;
    }
}
