/*
 * Runs one buildable spot on the map. A click either selects the spot when it already holds a
 * turret, or buys a level-1 turret from the BuildManager's pending choice; the upgrade and sell
 * methods then replace that turret with the next level's prefab or remove it. Every purchase and
 * removal moves money, generated power and needed power in the static PlayerState totals.
 * Y_IsUpgrade (0 for empty, 1 to 3 for the level) and BuildTurretPrefab, set by the level-1 build,
 * are the state that upgrade, sell, damage and destroy read to pick costs and power. Turret health
 * is tracked on this node, and the option panel is animated with coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.EventSystems;


public class NodeManager : MonoBehaviour
{
    [Header("Controle Turret From OnClick node")]
    public GameObject Y_Turret;
    [Header("Upgrade base turret level 1 or 2 = 1 or level 3 = 2")]
    public int Y_IsUpgrade;
    [Header("Clear Scene at Trag Option Ui")]
    private Renderer Rend;
    public Material NodeMat0;
    public Material NodeMat1;

    /// <summary>
    /// Stored by the level-1 build and read by every later upgrade, sale, power removal and sound,
    /// so the spot keeps one turret type through all levels.
    /// </summary>
    private TurretShopPrefabe BuildTurretPrefab;
    public BoxCollider Y_BoxColliderTrager;
    public NavMeshObstacle Y_NavMashObstacle;
    public string PlayerTag;
    public string EnemeyTag;
    public string UnTag;
    [Header("Option Ui For Node Manger")]
    public GameObject Y_EnabledOptionUI;
    public GameObject Y_HealthBar;
    public GameObject Y_UIBar;
    public NodeUI Y_NodeUI;
    [Header("Turret Health And Hit Stat")]
    private bool Y_IsDied;
    private float Y_TurretFullHealth;
    private float Y_TurretCourentHealth;

    public Text SellText;
    public Text UpgradeText;
    public Button SellButton;
    public Button UpgradeButton;


    void Start()
    {
        Rend = GetComponent<Renderer>();

       
    }

    void Update()
    {
        // Runs every frame, so the node material follows BuildManager's build state even while a
        // turret hides the renderer.
        if (BuildManager.Y_Instance.CanBuild)
        {
            Rend.material = NodeMat0;
        }
        else if (!BuildManager.Y_Instance.CanBuild)
        {
            Rend.material = NodeMat1;
        }
    }

    void OnMouseDown()
    {
        if (!GameController.CameraCanMove)
        {
            return;
        }

        // Ignores clicks that land on a UI element over the node, so pressing a panel button does
        // not also build on the spot beneath it.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (Y_Turret != null)
        {
            // An occupied spot is handed to BuildManager as the selection and never rebuilt by a
            // click.
            BuildManager.Y_Instance.SelactedNode(this);
            return;
        }

        if (!BuildManager.Y_Instance.CanBuild)
        {
            return;
        }
        

        BuildTurretLevel1(BuildManager.Y_Instance.GetTurretPrefab());
        // Clears the pending shop choice whether or not the purchase below succeeded.
        BuildManager.Y_Instance.Y_TurretToBuild = null;
    }

    public void BuildTurretLevel1(TurretShopPrefabe TurretToBuild)
    {
        // When money falls short, only the refusal sound plays and no state changes.
        if (PlayerState.CurrentMoneyToWin >= TurretToBuild.Level1TurretCost)
        {
            BuildTurretPrefab = TurretToBuild;
            PlayerState.CurrentMoneyToWin -= BuildTurretPrefab.Level1TurretCost;
            // Power produced and power required both grow, and PlayerState compares the two totals
            // each second.
            PlayerState.Y_CurrentPower += BuildTurretPrefab.Level1TurretGeneratorPower;
            PlayerState.Y_NeedPower += BuildTurretPrefab.Level1TurretUsedPower;

            FindObjectOfType<ParticleManager>().PlayParticalSystem("BuildFBX", gameObject);

            FindObjectOfType<AudioManager>().PlaySound(BuildTurretPrefab.BuildAudio);


            Y_Turret = Instantiate(BuildTurretPrefab.Level1TurretPrefabe, transform.position, Quaternion.identity);
            // Enables the blocking collider and obstacle, tags the spot for the player and hides
            // the node's own mesh under the turret.
            EnabledBoxCollider(true);

            Y_TurretFullHealth = BuildTurretPrefab.Level1TurretFullHealth;
            Y_TurretCourentHealth = Y_TurretFullHealth;


            // Marks the spot as level 1 so UpgradeTurret routes the next upgrade to level 2.
            Y_IsUpgrade = 1;
            Y_IsDied = false;
            SetUIButton(1);

           

        }
        else
        {
            FindObjectOfType<AudioManager>().PlaySound("NoMoneyAudio");
        }

    }

    public void BuildTurretLevel2()
    {
        if (PlayerState.CurrentMoneyToWin >= BuildTurretPrefab.Level2TurretCost)
        {
            PlayerState.CurrentMoneyToWin -= BuildTurretPrefab.Level2TurretCost;
            PlayerState.Y_CurrentPower += BuildTurretPrefab.Level2TurretGeneratorPower;
            PlayerState.Y_NeedPower += BuildTurretPrefab.Level2TurretUsedPower;

            // Must run while Y_IsUpgrade is still 1, so it subtracts the level-1 power. Example:
            // level 1 generates 10 and level 2 generates 25, so the total gains 25 and loses 10,
            // leaving only level 2's 25 counted. Level 2 is assigned afterwards because
            // DestroyTurret resets the level to 0.
            DestroyTurret();

            FindObjectOfType<AudioManager>().PlaySound(BuildTurretPrefab.UpgradeAudio);
            

            // The old turret is removed after 0.1 s, so both objects briefly overlap at the same
            // position.
            Y_Turret = Instantiate(BuildTurretPrefab.Level2TurretPrefabe, transform.position, Quaternion.identity);
            EnabledBoxCollider(true);

           

            Y_TurretFullHealth = BuildTurretPrefab.Level2TurretFullHealth;
            Y_TurretCourentHealth = Y_TurretFullHealth;
            Y_IsUpgrade = 2;

            SetUIButton(2);

        }
        else
        {
            FindObjectOfType<AudioManager>().PlaySound("NoMoneyAudio");
        }

    }


    public void BuildTurretLevel3()
    {
        if (PlayerState.CurrentMoneyToWin >= BuildTurretPrefab.Level3TurretCost)
        {
            PlayerState.CurrentMoneyToWin -= BuildTurretPrefab.Level3TurretCost;
            PlayerState.Y_CurrentPower += BuildTurretPrefab.Level3TurretGeneratorPower;
            PlayerState.Y_NeedPower += BuildTurretPrefab.Level3TurretUsedPower;

            DestroyTurret();

            FindObjectOfType<AudioManager>().PlaySound(BuildTurretPrefab.UpgradeAudio);
            

            Y_Turret = Instantiate(BuildTurretPrefab.Level3TurretPrefabe, transform.position, Quaternion.identity);
            EnabledBoxCollider(true);


            Y_TurretFullHealth = BuildTurretPrefab.Level3TurretFulHealth;
            Y_TurretCourentHealth = Y_TurretFullHealth;
            Y_IsUpgrade = 3;

            SetUIButton(3);


        }
        else
        {
            FindObjectOfType<AudioManager>().PlaySound("NoMoneyAudio");
        }

    }
   public void UpgradeTurret()
    {
        // Nothing happens at level 3 or on an empty spot, so a maxed or empty turret cannot be
        // upgraded.
        if (Y_IsUpgrade == 1)
        {
            BuildTurretLevel2();
            
            return;
        }else if (Y_IsUpgrade == 2)
        {
            BuildTurretLevel3();
            return;
        }
    }

    /// <summary>
    /// Refunds half of everything paid into this turret, using the same sums SetUIButton shows.
    /// Example: costs 100, 150 and 200 sold at level 3 return 225. DestroyTurret resets the level,
    /// so a second press on the emptied spot pays nothing.
    /// </summary>
    public void SellTurret()
    {
        

        if (Y_IsUpgrade == 1)
        {
            PlayerState.CurrentMoneyToWin += BuildTurretPrefab.Level1TurretCost / 2;
            FindObjectOfType<AudioManager>().PlaySound(BuildTurretPrefab.SellAudio);
            DestroyTurret();
        }
        // These checks are separate ifs, but the DestroyTurret call in the matching branch sets
        // the level to 0, so only one branch pays out.
        if (Y_IsUpgrade == 2)
        {
            PlayerState.CurrentMoneyToWin += (BuildTurretPrefab.Level1TurretCost + BuildTurretPrefab.Level2TurretCost) / 2;
            FindObjectOfType<AudioManager>().PlaySound(BuildTurretPrefab.SellAudio);
            DestroyTurret();
        }
        if (Y_IsUpgrade == 3)
        {
            PlayerState.CurrentMoneyToWin += (BuildTurretPrefab.Level1TurretCost + BuildTurretPrefab.Level2TurretCost + BuildTurretPrefab.Level3TurretCost) / 2;
            FindObjectOfType<AudioManager>().PlaySound(BuildTurretPrefab.SellAudio);
            DestroyTurret();
        }
    }

    /// <summary>
    /// Removes the current level's power from the totals and hands the spot back to the empty
    /// state, level 0. The turret object lingers for 0.1 s. Nothing happens when Y_IsUpgrade is 0.
    /// </summary>
    void DestroyTurret()
    {
        if (Y_IsUpgrade == 1)
        {
            
            PlayerState.Y_CurrentPower -= BuildTurretPrefab.Level1TurretGeneratorPower;
            PlayerState.Y_NeedPower -= BuildTurretPrefab.Level1TurretUsedPower;
            Destroy(Y_Turret, 0.1f);
            // Shows the node mesh again and drops the player tag, so the spot reads as empty.
            EnabledBoxCollider(false);

        }else if (Y_IsUpgrade == 2)
        {


            PlayerState.Y_CurrentPower -= BuildTurretPrefab.Level2TurretGeneratorPower;
            PlayerState.Y_NeedPower -= BuildTurretPrefab.Level2TurretUsedPower;
            Destroy(Y_Turret, 0.1f);
            EnabledBoxCollider(false);

        } else if (Y_IsUpgrade == 3)
        {
            PlayerState.Y_CurrentPower -= BuildTurretPrefab.Level3TurretGeneratorPower;
            PlayerState.Y_NeedPower -= BuildTurretPrefab.Level3TurretUsedPower;
            Destroy(Y_Turret, 0.1f);
            EnabledBoxCollider(false);
        }
        // Runs even when nothing was destroyed. Upgrades overwrite it with the new level right
        // after this call.
        Y_IsUpgrade = 0;
    }

    public void TakeDamage(float damage)
    {
        // Because Destroy is delayed by 0.1 s, Y_Turret stays non-null just after a death;
        // Y_IsDied stops those hits from running the explosion twice.
        if(Y_Turret != null && !Y_IsDied)
        {
            Y_TurretCourentHealth -= damage;

            SetHealthBar();

            // Example: full health 100 and hits of 60 then 50 leave 40, then -10, and the second
            // hit destroys the turret.
            if (Y_TurretCourentHealth <= 0)
            {
                
                Y_IsDied = true;
                FindObjectOfType<AudioManager>().PlaySound(BuildTurretPrefab.EXPAudio);
                FindObjectOfType<ParticleManager>().PlayParticalSystem("TowerExplosionFBX", gameObject);

                DestroyTurret();
            }

        }
    }

    void EnabledBoxCollider(bool _Enabled)
    {
        if (_Enabled)
        {
            Y_BoxColliderTrager.enabled = true;
            Y_NavMashObstacle.enabled = true ;

            gameObject.tag = PlayerTag;
            Rend.enabled = false;

        }
        else
        {
            gameObject.tag = UnTag;

            Y_BoxColliderTrager.enabled = false;
            Y_NavMashObstacle.enabled = false;
            Rend.enabled = true;
        }
    }

    public void SetHealthBar()
    {
        // Looks up the component on each call and skips the update if the bar object has no
        // HealthBarManager.
        HealthBarManager _HealthBarManager = Y_HealthBar.GetComponent<HealthBarManager>();

        if(_HealthBarManager != null)
        {
            _HealthBarManager.SetHealthBar(Y_TurretCourentHealth, Y_TurretFullHealth);
        }
    
    }

    void SetUIButton(int TurretPrefabeLevel = 1)
    {
        if (BuildTurretPrefab != null)
        {
            // The sell label is half the total paid, matching SellTurret's refund, and the upgrade
            // label is the next level's price. Example: with costs 100 and 150, level 2 shows 125
            // to sell.
            if (TurretPrefabeLevel == 1)
            {
                SellButton.interactable = true;
                UpgradeButton.interactable = true;

                SellText.text = (BuildTurretPrefab.Level1TurretCost /2).ToString();
                UpgradeText.text = (BuildTurretPrefab.Level2TurretCost).ToString();

            }
            if (TurretPrefabeLevel == 2)
            {
                SellButton.interactable = true;
                UpgradeButton.interactable = true;

                SellText.text = ((BuildTurretPrefab.Level1TurretCost + BuildTurretPrefab.Level2TurretCost) / 2).ToString();
                UpgradeText.text = (BuildTurretPrefab.Level3TurretCost).ToString();

            }
            if (TurretPrefabeLevel == 3)
            {
                SellButton.interactable = true;
                // At level 3 the upgrade button is disabled and its label reads "Max Level".
                UpgradeButton.interactable = false;

                SellText.text = ((BuildTurretPrefab.Level1TurretCost + BuildTurretPrefab.Level2TurretCost + BuildTurretPrefab.Level3TurretCost) / 2).ToString();
                UpgradeText.text = "Max Level";
            }
        }
    }

    /// <summary>
    /// Toggles the option panel with a scale animation. A show or hide still running, with the
    /// earlier show's pending 4 s auto-hide, stops first.
    /// </summary>
    public void EnabledUI()
    {
        StopAllCoroutines();
        if (Y_EnabledOptionUI.activeSelf)
        {
            StartCoroutine(HideUI(Y_EnabledOptionUI));
        }
        else if (!Y_EnabledOptionUI.activeSelf)
        {
            StartCoroutine(ShowUI(Y_EnabledOptionUI));
        }
    }


    IEnumerator HideUI(GameObject UIObject)
    {
        FindObjectOfType<AudioManager>().PlaySound("BackButtonAudio");
        // Shrinks the height by 0.1 every 0.01 s, about ten steps from full size, then deactivates
        // the panel.
        while (UIObject.transform.localScale.y > 0.01)
        {
            UIObject.transform.localScale -= new Vector3(0f, 0.1f,0);
            yield return new WaitForSeconds(0.01f);
        }
        UIObject.SetActive(false);
    }
    IEnumerator ShowUI(GameObject UIObject)
    {
        FindObjectOfType<AudioManager>().PlaySound("ForwardAudio");
        // The panel is activated before growing so the scaling is visible. It assumes HideUI left
        // the height near zero.
        UIObject.SetActive(true);

        while (UIObject.transform.localScale.y < 1f)
        {
            UIObject.transform.localScale += new Vector3(0f, 0.1f, 0);
            yield return new WaitForSeconds(0.01f);
        }
        float TimeToHide = 4f;
        // Counts scaled time, so the four seconds stand still while the game is paused at time
        // scale 0.
        while (TimeToHide > 0)
        {
            TimeToHide -= Time.deltaTime;
            yield return 0;
        }
        if (TimeToHide <= 0)
        {
            StartCoroutine(HideUI(UIObject));
        }
    }
}
