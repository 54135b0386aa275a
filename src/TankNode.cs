/*
 * Spawn point for the player's tanks. Each frame it switches material to show whether a tank is
 * picked in the BuildManager. A click outside the UI spawns the picked tank here when money
 * allows, pointed at the enemy base with the Player and Enemey tags. The pick is cleared after
 * every such click, whether or not the tank was paid for.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TankNode : MonoBehaviour
{
    private TankShopPrefabe _TankPrefabe;
    private GameObject Y_Tanke;

    private Renderer TankNodeRend;

    public GameObject Y_EnemeyBass;

    public Material TankNodeMat0;
    public Material TankNodeMat1;

    private string Y_Thistag;
    private string Y_OtherTag;

    // Use this for initialization
    void Start()
    {
        Y_Thistag = "Player";
        Y_OtherTag = "Enemey";
        TankNodeRend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (BuildManager.Y_Instance.Y_TankToInstant != null)
        {
            TankNodeRend.material = TankNodeMat0;
        }
        else if (BuildManager.Y_Instance.Y_TankToInstant == null)
        {
            TankNodeRend.material = TankNodeMat1;
        }
    }

    private void OnMouseDown()
    {
        // Clicks that land on a UI element are ignored, so a pick made in the shop doesn't also
        // spawn a tank.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (BuildManager.Y_Instance.Y_TankToInstant != null)
        {
            InstancTank(BuildManager.Y_Instance.GetTankPrefab());
            BuildManager.Y_Instance.Y_TankToInstant = null;

        }
    }

    private void InstancTank(TankShopPrefabe InsTank)
    {
        _TankPrefabe = InsTank;

        // Money is taken only after the tank is spawned; with too little money nothing is spawned.
        if (PlayerState.CurrentMoneyToWin >= _TankPrefabe.TankPrice)
        {

            CreateTank(_TankPrefabe.TankPrefabe);
            PlayerState.CurrentMoneyToWin -= _TankPrefabe.TankPrice;

        }
    }

    private void CreateTank(GameObject TankPrefab)
    {
        TankController _TankController;
        GameObject Tank = Instantiate(TankPrefab, transform.position, transform.rotation);
        _TankController = Tank.GetComponent<TankController>();

        if (_TankController != null)
        {
            _TankController.SetTarget(Y_EnemeyBass.transform.position, Y_Thistag, Y_OtherTag);
        }
    }

}
