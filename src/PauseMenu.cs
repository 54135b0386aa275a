/*
 * Handles the pause overlay buttons. ActivePauseMenuUI freezes the game through Time.timeScale and
 * the camera flag. Retry and main menu fade to another scene after restoring normal time. The
 * exit, retry and setting panels each swap places with the pause panel.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    [Header("Pause UI for MenuSystem")]
    public GameObject PauseMenuUI;
    public GameObject SettingPanel;
    public GameObject PausePanel;
    public GameObject ExitPanel;
    public GameObject RetryPanel;

    [SerializeField] public Fader _fader;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ContenueButton()
    {
        FindObjectOfType<AudioManager>().PlaySound("ForwardAudio");
        ActivePauseMenuUI();

    }

    public void RetryButton()
    {
        FindObjectOfType<AudioManager>().PlaySound("ForwardAudio");

        // Reloads the current scene by name. Time scale is static and survives the load, so it is
        // reset here so the new scene does not start frozen.
        _fader.FadeTo(SceneManager.GetActiveScene().name);
        Time.timeScale = 1f;
        GameController.CameraCanMove = true;

    }
    public void MainMenu()
    {
        FindObjectOfType<AudioManager>().PlaySound("BackButtonAudio");

        _fader.FadeTo("Menu");
        Time.timeScale = 1f;
    }

    public void ExitMenu()
    {
        // Swaps between the pause panel and the exit panel, so a second call brings the pause
        // panel back.
        if (PausePanel.activeSelf)
            {
                ExitPanel.SetActive(true);
                PausePanel.SetActive(false);
            } else if (!PausePanel.activeSelf)
            {
                PausePanel.SetActive(true);
                ExitPanel.SetActive(false);
            }

    }

    public void RetryMenu()
    {
        if(PausePanel.activeSelf)
        {
            RetryPanel.SetActive(true);
            PausePanel.SetActive(false);
        }
        else if(!PausePanel.activeSelf)
        {
            PausePanel.SetActive(true);
            RetryPanel.SetActive(false);
        }
    }

    public void EnabledSettingButton()
    {
      
        if (PausePanel.activeSelf)
        {
            SettingPanel.SetActive(true);
            PausePanel.SetActive(false);
        } else if (!PausePanel.activeSelf)
        {
            PausePanel.SetActive(true);
            SettingPanel.SetActive(false);
        }

    }

    public  void ActivePauseMenuUI()
    {
        
        // The panel is flipped first, and the branch below reads its new state: opening it freezes
        // time and the camera, and closing it restores both.
        PauseMenuUI.SetActive(!PauseMenuUI.activeSelf);

        if(PauseMenuUI.activeSelf)
        {
            FindObjectOfType<AudioManager>().PlaySound("BackButtonAudio");
            Time.timeScale = 0;
            GameController.CameraCanMove = false;
        }
        else if(!PauseMenuUI.activeSelf)
        {
            Time.timeScale = 1;
            GameController.CameraCanMove = true;
        }
    }


}
