/*
 * Shows the price held in CarCost and refreshes it every frame; the shop's car selectors write
 * that value when the choice changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCostText : MonoBehaviour
{
    public static CarCostText Instance = null;
    public int CarCost;
    private Text text;

    void Awake()
    {
        Instance = this;
        text = GetComponent<Text>();
    }

    void Update()
    {
        text.text = string.Empty + CarCost;
    }
}
