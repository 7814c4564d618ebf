/*
 * Runs the main menu and the car shop. The selectors wrap around the cars and show a lock and buy
 * button for unowned ones. A purchase deducts gold. Closing the shop commits the browsed car only
 * if it is owned, and otherwise reverts to the car selected on entry. Changes go into
 * GameManager's fields and are written with Save and SaveCar. The script also toggles sound and
 * offers reset and gold-grant helpers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuButtons : MonoBehaviour
{
    public GameObject Shop;
    public GameObject Lock;
    public GameObject SoundButton;
    public GameObject Car;
    public GameObject BuyButton;
    private Image SoundImage;
    private Image CarImage;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public Sprite Car01;
    public Sprite Car02;
    public Sprite Car03;
    private int CarId;
    private int CarIdEnter;

    void Start()
    {
        SoundImage = SoundButton.GetComponent<Image>();
        CarImage = Car.GetComponent<Image>();

        // Only the off sprite is set here; the on state relies on the button's default image.
        if (GameManager.Instance.is_sound == 0)
        {
            SoundImage.sprite = SoundOff;
        }

        CarId = GameManager.Instance.CarId;

        CarImageChange();
    }

    public void LoadLevel()
    {
        GameManager.Instance.ClickSound();
        // load scene
        SceneManager.LoadScene("Scene01");
    }

    public void Exit()
    {
        GameManager.Instance.ClickSound();
        Application.Quit();
    }

    public void ShopOn()
    {
        // Remembers the car selected on entry so ShopOff can fall back to it.
        CarIdEnter = GameManager.Instance.CarId;
        Shop.SetActive(true);
        CarId = GameManager.Instance.CarId;
        CarImageChange();
        HideBuyButton();
        GameManager.Instance.ClickSound();
    }

    public void ShopOff()
    {
        Shop.SetActive(false);
        Lock.SetActive(false);
        // Example: entering on car 0 and leaving on unowned car 2 restores car 0 both in
        // GameManager and here.
        if(GameManager.Instance.CarBuy[CarId] == 1)
            GameManager.Instance.CarId = CarId;
        else
        {
            GameManager.Instance.CarId = CarIdEnter;
            CarId = CarIdEnter;
        }
        CarImageChange();
        GameManager.Instance.Save();
        GameManager.Instance.ClickSound();
    }

    public void SoundOffOn()
    {
        if(GameManager.Instance.is_sound == 0)
        {
            GameManager.Instance.is_sound = 1;
            SoundImage.sprite = SoundOn;
        }
        else
        {
            GameManager.Instance.is_sound = 0;
            SoundImage.sprite = SoundOff;
        }

        // PlaySound applies mute and saves the new flag. The click afterwards uses the new volume,
        // so turning sound off gives a silent click.
        GameManager.Instance.PlaySound();
        GameManager.Instance.ClickSound();
    }

    public void CarSelectLeft()
    {
        CarId--;
        // Wraps from the first car to the last: 0 goes to CarAmount - 1, which is 2.
        if (CarId == -1)
        {
            CarId = GameManager.Instance.CarAmount - 1;
        }

        CarImageChange();
        // Updates the price label for the car now shown.
        CarCostText.Instance.CarCost=GameManager.Instance.CarCost[CarId];
        HideBuyButton();

        if(GameManager.Instance.CarBuy[CarId] == 1)
        {
            Lock.SetActive(false);
        }
        else
        {
            Lock.SetActive(true);
        }
        GameManager.Instance.ClickSound();
    }

    public void CarSelectRight()
    {
        CarId++;
        // Wraps from the last car back to 0.
        if(CarId == GameManager.Instance.CarAmount)
        {
            CarId = 0;
        }

        CarImageChange();
        CarCostText.Instance.CarCost=GameManager.Instance.CarCost[CarId];
        HideBuyButton();

        if (GameManager.Instance.CarBuy[CarId] == 1)
        {
            Lock.SetActive(false);
        }
        else 
        {
            Lock.SetActive(true);
        }
        GameManager.Instance.ClickSound();
    }

    public void BuyCar()
    {
        // Equal gold is enough: with 200 gold, car 1 costs 200 and leaves 0.
        if (GameManager.Instance.Gold >= GameManager.Instance.CarCost[CarId])
        {
            GameManager.Instance.CarBuy[CarId] = 1;
            HideBuyButton();
            GameManager.Instance.Gold = GameManager.Instance.Gold - GameManager.Instance.CarCost[CarId];
            GameManager.Instance.Save();
            // Both files are written, because gold lives in settings.xml and ownership in
            // Cars.xml.
            GameManager.Instance.SaveCar();
            Lock.SetActive(false);
            GameManager.Instance.CoinSound();
        }
    }

    void CarImageChange()
    {
        if(CarId == 0)
        {
            CarImage.sprite = Car01;
        }

        if (CarId == 1)
        {
            CarImage.sprite = Car02;
        }

        if(CarId == 2)
        {
            CarImage.sprite = Car03;
        }
    }

    void HideBuyButton()
    {
        // An unowned car (flag 0) shows the buy button; an owned one hides it.
        if(GameManager.Instance.CarBuy[CarId] == 0)
        {
            BuyButton.SetActive(true);
        }
        else
        {
            BuyButton.SetActive(false);
        }
    }

    public void AdminRecord()
    {
        GameManager.Instance.MaxDistance = 0;
        GameManager.Instance.Save();
    }

    /// <summary>
    /// Returns to the default state: car 0 selected and cars 1 and 2 unowned, saved to both files.
    /// </summary>
    public void AdminCars()
    {
        GameManager.Instance.CarId = 0;
        CarId = 0;
        GameManager.Instance.CarBuy[1] = 0;
        GameManager.Instance.CarBuy[2] = 0;
        CarImageChange();
        GameManager.Instance.Save();
        GameManager.Instance.SaveCar();
    }

    public void AdminGold()
    {
        GameManager.Instance.Gold += 1000;
        GameManager.Instance.Save();
    }
}
