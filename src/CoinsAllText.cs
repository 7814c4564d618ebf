/*
 * Refreshes a label every frame with the total gold stored in GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsAllText : MonoBehaviour
{
    private Text text;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        text.text = string.Empty + GameManager.Instance.Gold;
    }
}
