/*
 * Refreshes a label every frame with the best distance stored in GameManager, which PlayerMove
 * raises when a run ends beyond it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxDistanceText : MonoBehaviour
{
    private int Record;
    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        // best distance reached so far
        Record = GameManager.Instance.MaxDistance;
        text.text = "RECORD: " + Record;
    }
}
