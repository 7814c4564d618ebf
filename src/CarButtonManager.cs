/*
 * Handles the in-game buttons. It moves the player between three lanes, pauses and resumes by
 * setting Time.timeScale, and reloads scenes after an interstitial ad request. It also shows the
 * lose or record panel when PlayerMove calls in through the static Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarButtonManager : MonoBehaviour
{
    public static CarButtonManager Instance = null;
    // menus
    public GameObject PauseMenue;
    public GameObject LoseScreen;
    public GameObject RecordScreen;


    void Start()
    {
        Instance = this;

    }

    // horizontal move of player
    public void MoveLeft()
    {
        // CarPosition stays within -1..1. From 0 a press gives -1; from -1 the guard blocks, so a
        // second press leaves it at -1.
        if(PlayerMove.Instance.CarPosition >= 0)PlayerMove.Instance.CarPosition--;
        PlayerMove.Instance.MoveX();
    }

    public void MoveRight()
    {
        if (PlayerMove.Instance.CarPosition <= 0) ++PlayerMove.Instance.CarPosition;
        PlayerMove.Instance.MoveX();
    }

    public void PauseOn()
    {
        PauseMenue.SetActive(true);
        // A zero time scale freezes movement driven by Time.deltaTime and stops PlayerMove's fall
        // check.
        Time.timeScale = 0;
        GameManager.Instance.ClickSound();
    }
    public void PauseOff()
    {
        PauseMenue.SetActive(false);
        Time.timeScale = 1;
        GameManager.Instance.ClickSound();
    }

    public void Restart()
    {
        AdMob.Instance.ShowInterstitial();
        SceneManager.LoadScene("Scene01");
        GameManager.Instance.ClickSound();
    }

    public void Jump()
    {
        PlayerMove.Instance.Jump();
        GameManager.Instance.JumpSound();
    }

    public void MainMenu()
    {
        AdMob.Instance.ShowInterstitial();
        SceneManager.LoadScene("MainMenu");
        GameManager.Instance.ClickSound();
    }

    public void LoseOn()
    {
        LoseScreen.SetActive(true);
    }

    public void RecordOn()
    {
        RecordScreen.SetActive(true);
    }

    public void Exit()
    {
        GameManager.Instance.ClickSound();
        Application.Quit();
    }
}
