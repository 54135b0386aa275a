/*
 * Runs the main menu: it shows the saved gem count, grants a gem for each completed rewarded ad,
 * and opens one panel at a time by scaling a shared container vertically. ShowPanel and HidePanel
 * start the UpDateUI coroutine, which will not show a panel while another is still open. When a
 * hide finishes it sets ReadyToShow, and Update then opens whatever panel is now selected.
 * ShowImagPanel must run before ShowPanel, because the chosen image is activated with the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {

    public static int GemCount;
    public Text GemCountText;

    public GameObject LevelScrollValue;
    public GameObject MissionScrollValue;
    public GameObject PanelsContener;
    GameObject SelectedPanel;
    GameObject SelectedImage;
    GameObject CurentImag;
    bool PanelHiden;
    bool PanelShowing;
    bool ReadyToShow;

    // Use this for initialization
    void Start () {

        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);

        // Gems persist under GemCountCash and start at 10 when nothing is saved.
        GemCount = PlayerPrefs.GetInt("GemCountCash", 10);
        GemCountText.text = GemCount.ToString() ;

        // A normalized position of 1 puts both scroll lists at the top.
        LevelScrollValue.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
        MissionScrollValue.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

        SelectedPanel = null;
        SelectedImage = null;
        PanelHiden = true;
        PanelShowing = false;
        ReadyToShow = false;
    }

    // Update is called once per frame
    void Update () {

        if (ReadyToShow && SelectedPanel != null)
        {
            StartCoroutine(UpDateUI(PanelsContener, SelectedPanel, SelectedImage, true));
        }
    }

    public void ShowImagPanel(GameObject SelectImage)
    {
        CurentImag = SelectImage;
    }

    public void ShowPanel(GameObject SellectPanel)
    {
        // Choosing the open panel again closes it. Clearing the selection keeps Update from
        // reopening it when the hide sets ReadyToShow.
        if (SelectedPanel == SellectPanel)
        {
            HidePanel();
           
            SelectedPanel = null;
            SelectedImage = null;
        }
        else
        {
            if(SelectedPanel != null)
            {
                HidePanel();
            }

            SelectedPanel = SellectPanel;
            SelectedImage = CurentImag;
            // When another panel was open, this show is skipped because PanelHiden is still false.
            // The hide's ReadyToShow then lets Update show the new panel.
            StartCoroutine(UpDateUI(PanelsContener, SelectedPanel, SelectedImage, true));
        }
    }

    public void ExitButton()
    {
        Application.Quit();
    }

    void HidePanel()
    {
        StartCoroutine(UpDateUI(PanelsContener, SelectedPanel, SelectedImage, false));
    }

    IEnumerator UpDateUI(GameObject ContenerPanel, GameObject PanelSellect, GameObject ImagSelect , bool ShowHide)
    {
        // showing panel
        if (ShowHide && PanelHiden)
        {
            // Cleared at once, so Update starts no further show while this one runs.
            ReadyToShow = false;
            if (PanelSellect.activeSelf == false)
            {
                FindObjectOfType<AudioManager>().PlaySound("ForwardAudio");
            }

            PanelSellect.SetActive(true);
            ImagSelect.SetActive(true);
            float Amount = 0;

            // Ten steps of 0.1 stretch the container's height from 0 to full over about ten
            // frames.
            while(Amount < 1)
            {
                Amount += .1f;
                Mathf.Clamp(Amount, 0, 1);
                ContenerPanel.transform.localScale = new Vector3(1, Amount, 1);
                yield return new WaitForSeconds(.01f);
            }
            SelectedPanel = PanelSellect;
            SelectedImage = ImagSelect;
            PanelShowing = true;
            PanelHiden = false;
            ReadyToShow = false;

        }// hidder for panel
        else if (!ShowHide && PanelShowing)
        {
            // The close sound plays only when the panel is actually visible.
            if (PanelSellect.activeSelf == true)
            {
                FindObjectOfType<AudioManager>().PlaySound("BackButtonAudio");
            }
           
            float Amount = 1;

            while (Amount > 0)
            {
                Amount -= .1f;
                Mathf.Clamp(Amount, 0, 1);
                ContenerPanel.transform.localScale = new Vector3(1, Amount, 1);
                yield return new WaitForSeconds(.01f);
            }
            PanelSellect.SetActive(false);
            ImagSelect.SetActive(false);

            PanelHiden = true;
            PanelShowing = false;

            ReadyToShow = true;
        }
    }

    public void GemPlus() // add a gem by watching a rewarded ad
    {
        ShowOptions ADSoption = new ShowOptions();
        ADSoption.resultCallback = ADSShowResult;
        Advertisement.Show("rewardedVideo", ADSoption);

    }

    void ADSShowResult(ShowResult ADSResult)
    {

        // A skipped or failed ad gives nothing. A finished one adds one gem, saves it at once and
        // refreshes the label.
        if (ADSResult == ShowResult.Finished)
        {
            GemCount += 1;

            PlayerPrefs.SetInt("GemCountCash", GemCount);

            GemCountText.text = GemCount.ToString();
        }
    }
}
