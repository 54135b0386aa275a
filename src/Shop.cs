/*
 * Drives the build panel. Each pick method first checks that the camera is free to move. It then
 * hands a turret or tank entry to the BuildManager singleton and calls SetButton. SetButton resets
 * every button and label, disables the picked button and grows its label into view with the name
 * and cost. Update polls the BuildManager every frame and, through the PanelReset latch, resets
 * the panel once when nothing is held, such as after a placement. Labels are shown and hidden by
 * coroutines that step the label's X scale by 0.01 and play a sound through the scene's
 * AudioManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every entry, button and label is a public field set in the Inspector. SetButton and
/// SetActiveButton use all nine buttons and labels, so none may be left unassigned.
/// </summary>
public class Shop : MonoBehaviour
{
    /// <summary>
    /// Turret entries handed to the BuildManager by the turret pick methods. Their Level1TurretName
    /// decides which button and label SetButton updates.
    /// </summary>
    public TurretShopPrefabe Y_MinerTurret;
    public TurretShopPrefabe Y_PowerTurret;
    public TurretShopPrefabe Y_StanderdTurret;
    public TurretShopPrefabe Y_MissilLauncherTurret;
    public TurretShopPrefabe Y_LaserTurret;

    /// <summary>
    /// Tank entries handed to the BuildManager by the tank pick methods. Their TankName decides
    /// which button and label SetButton updates.
    /// </summary>
    public TankShopPrefabe Y_FlayerTank;
    public TankShopPrefabe Y_BasicTank;
    public TankShopPrefabe Y_HoverTank;
    public TankShopPrefabe Y_BossTank;

    private TurretShopPrefabe SellactedTurret;
    private TankShopPrefabe SellactedTank;

    private string NameText;
    private string CostText;
    private string PowerUsedText;
    private string PowerGenarateText;
    private string MinarRateText;
    private string MinarContenantealText;
    private string FirePowerText;
    /// <summary>
    /// True once the panel has been reset for the current empty state. Update sets it back to false
    /// while a pick is held, so the next empty state triggers a reset again.
    /// </summary>
    private bool PanelReset;


    /// <summary>
    /// A disabled button marks the current pick, and SetActiveButton enables all nine again.
    /// </summary>
    public Button Y_MinerTurretButton;
    public Button Y_PowerTurretButton;
    public Button Y_StanderdTurretButton;
    public Button Y_MissileTurretButton;
    public Button Y_LaserTurretButton;

    public Button Y_BasicTankButton;
    public Button Y_HovarTankButton;
    public Button Y_BossTankButton;
    public Button Y_FlayerTankButton;


    /// <summary>
    /// Each label object holds a child Text. SetButton writes the name and cost into it, and the
    /// coroutines scale the object itself and switch it on or off.
    /// </summary>
    public GameObject Y_MinerTurretText;
    public GameObject Y_PowerTurretText;
    public GameObject Y_StanderdTurretText;
    public GameObject Y_MissileTurretText;
    public GameObject Y_LaserTurretText;

    public GameObject Y_FlayerTankText;
    public GameObject Y_BasicTankText;
    public GameObject Y_HovarTankText;
    public GameObject Y_BossTankText;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Once the build manager holds neither a turret nor a tank, every button is re-enabled and
        // every label hidden; this is checked every frame, so a finished or cancelled pick always
        // resets the panel, once, and the label's hide runs to its end.
        if (BuildManager.Y_Instance.GetTurretPrefab() == null &&
            BuildManager.Y_Instance.GetTankPrefab() == null)
        {
            if (!PanelReset)
            {
                PanelReset = true;
                SetActiveButton();
            }
        }
        else
        {
            // Any held pick re-arms the latch, so a later clear leads to exactly one more reset.
            PanelReset = false;
        }

    }
    //Tower
    public void SetMinerTowerTurret()
    {
        // While the camera is locked, picks are ignored and both the BuildManager and the panel
        // stay as they are.
        if (!GameController.CameraCanMove)
        {
            return;
        }
        // The BuildManager is set before SetButton runs because SetButton reads it back; if it
        // holds nothing, the panel stays reset.
        BuildManager.Y_Instance.SetTurretToBuild(Y_MinerTurret);
        SellactedTurret = Y_MinerTurret;
        SetButton(SellactedTurret);
    }

    public void SetPowerTowerTurret()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        // Same sequence as the miner pick; only the entry passed along differs.
        BuildManager.Y_Instance.SetTurretToBuild(Y_PowerTurret);
        SellactedTurret = Y_PowerTurret;
        SetButton(SellactedTurret);

    }
    public void SetStanderdTurret()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        BuildManager.Y_Instance.SetTurretToBuild(Y_StanderdTurret);
        SellactedTurret = Y_StanderdTurret;
        SetButton(SellactedTurret);
    }


    public void SetMissilLancherTurret()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        BuildManager.Y_Instance.SetTurretToBuild(Y_MissilLauncherTurret);
        SellactedTurret = Y_MissilLauncherTurret;
        SetButton(SellactedTurret);


    }

    public void SetLaserTurret()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        BuildManager.Y_Instance.SetTurretToBuild(Y_LaserTurret);
        SellactedTurret = Y_LaserTurret;
        SetButton(SellactedTurret);
    }
    // Tank
    public void SetBasicTank()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        // Tank picks go through SetTankToInst and pass the entry as SetButton's second argument.
        // The turret argument stays null, so SetButton takes the tank branch.
        BuildManager.Y_Instance.SetTankToInst(Y_BasicTank);
        SellactedTank = Y_BasicTank;
        SetButton(null, SellactedTank);

    }
    public void SetHoverTank()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        BuildManager.Y_Instance.SetTankToInst(Y_HoverTank);
        SellactedTank = Y_HoverTank;
        SetButton(null, SellactedTank);

    }
    public void SetBossTank()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        BuildManager.Y_Instance.SetTankToInst(Y_BossTank);
        SellactedTank = Y_BossTank;
        SetButton(null, SellactedTank);

    }
    public void SetFlayerTank()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }
        BuildManager.Y_Instance.SetTankToInst(Y_FlayerTank);
        SellactedTank = Y_FlayerTank;
        SetButton(null, SellactedTank);
    }
    //Set Text and Button function
    private void SetButton(TurretShopPrefabe TurretPrefab = null,TankShopPrefabe TankPrefabe = null)
    {
        // Every pick starts from a full reset, so the earlier pick's button is enabled again and
        // its label hidden before the new one is shown.
        SetActiveButton();

        // If the BuildManager holds neither kind after the pick call, the method stops here and
        // leaves the panel in its reset state.
        if (BuildManager.Y_Instance.GetTurretPrefab() == null &&
            BuildManager.Y_Instance.GetTankPrefab() == null)
        {
            return;
        }
        //Tower
        if (TurretPrefab != null)
        {
            // The entry's name must equal one of these literals exactly; any other name leaves
            // every button enabled and no label shown. Example: name GoldMiner with cost 50 gives
            // the text GoldMiner, a line break, then 50 $.
            if(TurretPrefab.Level1TurretName == "GoldMiner")
            {
                Y_MinerTurretButton.interactable = false;
                NameText = TurretPrefab.Level1TurretName;
                CostText = TurretPrefab.Level1TurretCost.ToString();
                // StartCoroutine runs the show coroutine up to its first yield right away, so the
                // label is already active at zero width when its text is written below.
                StartCoroutine(ShowUIText(Y_MinerTurretText));
                Y_MinerTurretText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";

            }
            else if(TurretPrefab.Level1TurretName == "PowerGenerator")
            {
                Y_PowerTurretButton.interactable = false;
                StartCoroutine(ShowUIText(Y_PowerTurretText));
                NameText = TurretPrefab.Level1TurretName;
                CostText = TurretPrefab.Level1TurretCost.ToString();
                Y_PowerTurretText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";

            }
            else if (TurretPrefab.Level1TurretName == "StanderdBullet")
            {
                Y_StanderdTurretButton.interactable = false;
                StartCoroutine(ShowUIText(Y_StanderdTurretText));
                NameText = TurretPrefab.Level1TurretName;
                CostText = TurretPrefab.Level1TurretCost.ToString();
                Y_StanderdTurretText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";

            }
            else if (TurretPrefab.Level1TurretName == "MissilLauncher")
            {
                Y_MissileTurretButton.interactable = false;
                StartCoroutine(ShowUIText(Y_MissileTurretText));
                NameText = TurretPrefab.Level1TurretName;
                CostText = TurretPrefab.Level1TurretCost.ToString();
                Y_MissileTurretText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";

            }
            else if(TurretPrefab.Level1TurretName == "LaserTower")
            {
                Y_LaserTurretButton.interactable = false;
                StartCoroutine(ShowUIText(Y_LaserTurretText));
                NameText = TurretPrefab.Level1TurretName;
                CostText = TurretPrefab.Level1TurretCost.ToString();
                Y_LaserTurretText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";

            }

        }
        //Tank
        else if (TankPrefabe != null)
        {
            // These are separate ifs rather than else-ifs, but the four names differ, so at most
            // one matches.
            if(TankPrefabe.TankName == "BasicTank")
            {
                Y_BasicTankButton.interactable = false;
                StartCoroutine(ShowUIText(Y_BasicTankText));
                NameText = TankPrefabe.TankName;
                CostText = TankPrefabe.TankPrice.ToString();
                Y_BasicTankText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";
            }

            if (TankPrefabe.TankName == "HoverTank")
            {
                Y_HovarTankButton.interactable = false;
                StartCoroutine(ShowUIText(Y_HovarTankText));
                NameText = TankPrefabe.TankName;
                CostText = TankPrefabe.TankPrice.ToString();
                Y_HovarTankText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";
            }

            if (TankPrefabe.TankName == "BossTank")
            {
                Y_BossTankButton.interactable = false;
                StartCoroutine(ShowUIText(Y_BossTankText));
                NameText = TankPrefabe.TankName;
                CostText = TankPrefabe.TankPrice.ToString();
                Y_BossTankText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";
            }

            if (TankPrefabe.TankName == "FlayerTank")
            {
                Y_FlayerTankButton.interactable = false;
                StartCoroutine(ShowUIText(Y_FlayerTankText));
                NameText = TankPrefabe.TankName;
                CostText = TankPrefabe.TankPrice.ToString();
                Y_FlayerTankText.GetComponentInChildren<Text>().text = NameText + "\n" + CostText + " $";
            }


        }
    }
    /// <summary>
    /// Restores the idle panel. It runs at the start of every pick and in Update's one-shot reset.
    /// </summary>
    private void SetActiveButton()
    {
        Y_MinerTurretButton.interactable = true;
        Y_PowerTurretButton.interactable = true;
        Y_StanderdTurretButton.interactable = true;
        Y_MissileTurretButton.interactable = true;
        Y_LaserTurretButton.interactable = true;

        Y_BasicTankButton.interactable = true;
        Y_HovarTankButton.interactable = true;
        Y_BossTankButton.interactable = true;
        Y_FlayerTankButton.interactable = true;

        // Each hide coroutine does nothing for a label that is already inactive, so calling all
        // nine only animates the one that is showing.
        StartCoroutine(HideUIText(Y_MinerTurretText));
        StartCoroutine(HideUIText(Y_PowerTurretText));
        StartCoroutine(HideUIText(Y_StanderdTurretText));
        StartCoroutine(HideUIText(Y_MissileTurretText));
        StartCoroutine(HideUIText(Y_LaserTurretText));

        StartCoroutine(HideUIText(Y_FlayerTankText));
        StartCoroutine(HideUIText(Y_BasicTankText));
        StartCoroutine(HideUIText(Y_HovarTankText));
        StartCoroutine(HideUIText(Y_BossTankText));


    }

    //Texting function

    IEnumerator HideUIText(GameObject UIText)
    {
        // An active label shrinks its width from 0.1 toward 0 in 0.01 steps, one every 0.01
        // seconds or longer because the wait is frame-bound, which is about ten steps. An inactive
        // label skips straight to deactivation without sound.
        float ScaleX = 0.1f;

        if (UIText.activeSelf)
        {
            UIText.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // An AudioManager must exist in the scene; otherwise FindObjectOfType returns null and
            // this call throws.
            FindObjectOfType<AudioManager>().PlaySound("BackButtonAudio");

            while (ScaleX > 0)
            {
                ScaleX -= 0.01f;
                // The result is discarded, so this line has no effect; the ScaleX >= 0 check below
                // is what keeps the scale from going negative.
                Mathf.Clamp(ScaleX, 0, 0.1f);
                if (ScaleX >= 0)
                {
                    UIText.transform.localScale = new Vector3(ScaleX, 0.1f, 0.1f);
                }
                yield return new WaitForSeconds(0.01f);
            }
        }

        // Runs for active and inactive labels alike, after the shrink if one played.
        UIText.SetActive(false);
    }

    IEnumerator ShowUIText(GameObject UIText)
    {
        // Mirror of HideUIText: an inactive label is switched on at zero width and widened by 0.01
        // per step up to 0.1. A label that is already active is left as it is, with no sound.
        float ScaleX = 0;

        if (!UIText.activeSelf)
        {
            UIText.transform.localScale = new Vector3(0, 0.1f, 0.1f);
            // The scale is zeroed before activation, so the label never shows a frame at full
            // width.
            UIText.SetActive(true);
            FindObjectOfType<AudioManager>().PlaySound("ForwardAudio");

            while (ScaleX < 0.1)
            {
                ScaleX += 0.01f;
                Mathf.Clamp(ScaleX, 0, 0.1f);
                // A step that floating-point addition carries above 0.1 is not applied, so the
                // final width stays at or below 0.1.
                if (ScaleX <= 0.1f)
                {
                    UIText.transform.localScale = new Vector3(ScaleX, 0.1f, 0.1f);
                }
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

}
