using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    public GameObject[] ParticleSystems;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Spawns the prefab whose object name matches exactly and removes the spawned copy after 3 s.
    /// Names that match nothing are ignored.
    /// </summary>
    public void PlayParticalSystem(string ParticalName, GameObject ParticalPosation)
    {
        GameObject _ParticalNeedToPlay = System.Array.Find(ParticleSystems, FParticle => FParticle.name == ParticalName);

        if (_ParticalNeedToPlay == null)
        {
            return;
        }
        GameObject IParticel = Instantiate(_ParticalNeedToPlay, ParticalPosation.transform.position, ParticalPosation.transform.rotation);
        Destroy(IParticel, 3f);
    }
}
