/*
 * Shows the selected car's sprite once, at start, chosen by GameManager's CarId. Ids 0, 1 and 2
 * map to the three sprites; any other value leaves the image's sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarImage : MonoBehaviour
{
    private Image Car;
    public Sprite Car01;
    public Sprite Car02;
    public Sprite Car03;
    private int CarId;
    

    void Start()
    {
        Car = GetComponent<Image>();

        CarId = GameManager.Instance.CarId;
        if (CarId == 0)
        {
            Car.sprite = Car01;
        }

        if (CarId == 1)
        {
            Car.sprite = Car02;
        }

        if (CarId == 2)
        {
            Car.sprite = Car03;
        }
    }
    	
}
