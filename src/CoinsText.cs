/*
 * Refreshes a label every frame with the coins collected during the current run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsText : MonoBehaviour
{
    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        text.text = string.Empty + PlayerMove.Instance.CoinsCount;
    }
}
