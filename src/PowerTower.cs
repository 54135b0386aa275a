using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds the tag strings set in the inspector.
/// </summary>
public class PowerTower : MonoBehaviour
{
    [Header("Power App")]
    public string Y_PlayerTag;
    public string Y_EnemeyTag;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
      
    }
}
