/*
 * Holds the shared build selection: at most one of a turret or a tank chosen from the shop, plus
 * the map node last selected. Each setter clears the other choice, so CanBuild is true only while
 * a turret is chosen.
 */
using UnityEngine;

public class BuildManager : MonoBehaviour
{
    public static BuildManager Y_Instance;

    public bool CanBuild { get { return Y_TurretToBuild != null; } }

    private NodeUI Y_NodeUI;

    private NodeManager SellactNode;

    public TurretShopPrefabe Y_TurretToBuild;
    public TankShopPrefabe Y_TankToInstant;

    void Awake()
    {
        // A later instance leaves the first as the shared one but is not removed.
        if(Y_Instance != null)
        {
            return;
        }
        Y_Instance = this;
    }
    void Start()
    {
        Y_TurretToBuild = null;
        Y_TankToInstant = null;
    }

    public void SelactedNode(NodeManager _Node)
    {
        SellactNode = _Node;
        SellactNode.Y_NodeUI.SelactNodeUI(SellactNode);
        EnabledNodUI();
    }

    /// <summary>
    /// Needs a node chosen through SelactedNode first; before that call the field is null.
    /// </summary>
    public void EnabledNodUI()
    {
        SellactNode.EnabledUI();
    }

    public void SetTurretToBuild(TurretShopPrefabe TurretToBuild)
    {
        Y_TurretToBuild = TurretToBuild;
        
        Y_TankToInstant = null;
    }

    public void SetTankToInst(TankShopPrefabe TankToInstant)
    {
        Y_TankToInstant = TankToInstant;
        Y_TurretToBuild = null;
    }

    public TurretShopPrefabe GetTurretPrefab()
    {
        return Y_TurretToBuild;
    }
    public TankShopPrefabe GetTankPrefab()
    {
        return Y_TankToInstant;
    }
}
