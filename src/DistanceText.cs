using UnityEngine;
using UnityEngine.UI;

public class DistanceText : MonoBehaviour
{
    private int Distance;
    private Text text;
    // Use this for initialization
    void Awake()
    {
        text = GetComponent<Text>();
    }
    // Update is called once per frame
    void Update()
    {
        // distance traveled on the level
        Distance = (int)PlayerMove.Instance.z;
        // Truncated toward zero, the same value that is compared against the record.
        text.text = "DISTANCE: " + Distance;
    }
}
