/*
 * Passes upgrade and sell presses to the node last given to SelactNodeUI, then toggles that node's
 * option panel.
 */
using UnityEngine;

public class NodeUI : MonoBehaviour
{
    [SerializeField] private NodeManager Y_NodeUI;


    public void SelactNodeUI(NodeManager _SelactNodeUI)
    {
        Y_NodeUI = _SelactNodeUI;
    }

    public void TurretUpgrad()
    {
        Y_NodeUI.UpgradeTurret();
        Y_NodeUI.EnabledUI();
    }


    public void SellTurret()
    {
        Y_NodeUI.SellTurret();
        Y_NodeUI.EnabledUI();
    }
}
