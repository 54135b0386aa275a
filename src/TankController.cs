/*
 * Drives one spawned tank. SetTarget, called right after spawning, gives it a destination plus the
 * tags for its own side and the opposing side. Every half second UpdateTarget picks the nearest
 * opposing object within firing range. Each frame Update steers the NavMeshAgent toward the
 * destination; while a target exists it halts the agent, turns the rotating part toward the target
 * and fires timed volleys. TakeDamage lowers health, refreshes the health bar and at zero plays
 * the type's explosion and destroys the tank once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// RequireComponent makes Unity add a NavMeshAgent, so the GetComponent call in Start always finds
/// one.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class TankController : MonoBehaviour
{
    public GameObject Y_HealthBar;
    public float Y_StartTankHealth;
    /// <summary>
    /// Starts at Y_StartTankHealth and can drop below zero; the health bar is given both values.
    /// </summary>
    private float Y_TankCurentHeallth;

    //Trget
    private string Y_ThisTag;
    /// <summary>
    /// Tag of the opposing side. UpdateTarget searches for it and each bullet is given it.
    /// </summary>
    private string Y_otherTag;
    //Firing
    public float Y_TankFireRang;
    private Transform Y_TankFireTarget;
    public float Y_SpeedTankRotation;
    public float Y_TankFireRate;

    public GameObject[] Y_TankFireHole;
    public Transform Y_PartToRotat;
    public GameObject Y_BulletPrefabe;
    public GameObject Y_RocketPrefabe;

    /// <summary>
    /// Seconds until the next volley. It only counts down while a target exists, and it starts at
    /// zero, so a volley fires on the first frame a target appears.
    /// </summary>
    private float Y_TankFireCountDown;

    private NavMeshAgent Y_NavMeshAgent;
    private GameObject Y_TargetGameObject;
    private Vector3 Y_Target;
    NavMeshPath navmeshpathe;

    /// <summary>
    /// Guards _Destroy, so a tank hit again during the 0.1-second destroy delay is not counted
    /// twice.
    /// </summary>
    private bool IsDeid;

    public bool IsFlayer;
    public bool IsBuggy;
    public bool IsHover;
    public bool IsBoss;

    // Use this for initialization
    void Start()
    {
        IsDeid = false;
        Y_TankCurentHeallth = Y_StartTankHealth;
        Y_NavMeshAgent = GetComponent<NavMeshAgent>();
        // The target search runs at once and then every 0.5 seconds. The agent is released every 3
        // seconds, starting 3 seconds in.
        InvokeRepeating("UpdateTarget", 0, 0.5f);
        InvokeRepeating("ActiveNavMeshAgent", 3, 3);
        // The tag comes from SetTarget, so SetTarget must run before Start. TankNode.CreateTank
        // calls it right after Instantiate, before Unity calls Start.
        tag = Y_ThisTag;
    }


    // Update is called once per frame
    void Update()
    {
        // The destination is sent again every frame, so it changes only through SetTarget.
        MoveToTarget(Y_Target);

        if (Y_TankFireTarget == null)
        {
            // With no target the agent moves again and the rotating part eases back toward the
            // hull's rotation, with its roll kept at zero.
            Y_NavMeshAgent.isStopped = false;
            Vector3 FirTurritDirecat = Quaternion.Lerp(Y_PartToRotat.rotation, transform.rotation, Time.deltaTime * Y_SpeedTankRotation).eulerAngles;
            Y_PartToRotat.rotation = Quaternion.Euler(FirTurritDirecat.x, FirTurritDirecat.y, 0);
        }
        else if (Y_TankFireTarget != null)
        {
            // While a target exists the agent holds still and the rotating part turns toward the
            // target by Time.deltaTime times Y_SpeedTankRotation of the remaining angle each
            // frame.
            Y_NavMeshAgent.isStopped = true;

            Vector3 Derection = Y_TankFireTarget.position - Y_PartToRotat.transform.position;
            Quaternion LookTarget = Quaternion.LookRotation(Derection);
            Vector3 TurritDirecat = Quaternion.Lerp(Y_PartToRotat.rotation, LookTarget, Time.deltaTime * Y_SpeedTankRotation).eulerAngles;
            Y_PartToRotat.rotation = Quaternion.Euler(TurritDirecat.x, TurritDirecat.y, 0);

            // Example: with Y_TankFireRate 2, the countdown is set to 2 after a volley and, less
            // each frame's delta, reaches zero about 2 seconds later, which starts the next
            // volley.
            if (Y_TankFireCountDown <= 0f)
            {
                StartCoroutine("TankFire");
                Y_TankFireCountDown = Y_TankFireRate;
            }
            Y_TankFireCountDown -= Time.deltaTime;
        }
    }

    private void ActiveNavMeshAgent()
    {
        Y_NavMeshAgent.isStopped = false;
    }

    private void UpdateTarget()
    {
        // Example: with opposing objects at 12 and 20 units and a range of 15, the one at 12 is
        // picked. If the nearest one is at 18, the target is cleared.
        float ShortestDistans = Mathf.Infinity;
        GameObject NearstEnemy = null;
        GameObject[] Enemeys = GameObject.FindGameObjectsWithTag(Y_otherTag);
        foreach (var Enemy in Enemeys)
        {
            float DistanceTarget = Vector3.Distance(transform.position, Enemy.transform.position);
            if (DistanceTarget < ShortestDistans)
            {
                ShortestDistans = DistanceTarget;
                NearstEnemy = Enemy;
            }
        }
        if (NearstEnemy != null && ShortestDistans <= Y_TankFireRang)
        {
            Y_TankFireTarget = NearstEnemy.transform;
        }
        else
        {
            Y_TankFireTarget = null;
        }
    }

    private IEnumerator TankFire()
    {
        // Holes 0 and 1 fire the bullet prefab and every later hole the rocket prefab. With rate 2
        // and 3 holes, shots are 2 / (3 + 1) = 0.5 seconds apart, and the volley ends at 1.5
        // seconds, before the next one starts.
        for (int i = 0; i < Y_TankFireHole.Length; i++)
        {
            GameObject UsedBullet;
            if (i == 0 || i == 1)
            {
                UsedBullet = Y_BulletPrefabe;
            }
            else
            {
                UsedBullet = Y_RocketPrefabe;
            }

            FindObjectOfType<AudioManager>().PlaySound("TankFire");
            FindObjectOfType<ParticleManager>().PlayParticalSystem
                ("BulletHit", Y_TankFireHole[i].gameObject);

            GameObject Bullet = Instantiate(UsedBullet, Y_TankFireHole[i].transform.position, Y_TankFireHole[i].transform.rotation);
            BulletManager Y_BulletManager = Bullet.GetComponent<BulletManager>();

            if (Y_BulletManager != null)
            {
                // The bullet receives the current target and the opposing tag; a prefab without a
                // BulletManager is spawned without a target.
                Y_BulletManager.SetBulletTarget(Y_TankFireTarget, Y_otherTag);
            }
            yield return new WaitForSeconds((Y_TankFireRate) / (Y_TankFireHole.Length + 1));

            // The volley stops early once the target has been cleared by UpdateTarget or its
            // object destroyed.
            if (Y_TankFireTarget == null)
            {
                yield break;
            }
        }
    }

    private void MoveToTarget(Vector3 _Target)
    {
        Y_NavMeshAgent.SetDestination(_Target);
    }
    /// <summary>
    /// Stores the destination and the two tags. Start assigns the first tag to this tank; targeting
    /// and the trigger stops use both.
    /// </summary>
    public void SetTarget(Vector3 _SetTarget, string _SetThisTag, string _SetOtherTag)
    {
        Y_Target = _SetTarget;
        Y_ThisTag = _SetThisTag;
        Y_otherTag = _SetOtherTag;
    }

    /// <summary>
    /// Touching a trigger of either side halts the agent. OnTriggerExit and ActiveNavMeshAgent
    /// release it, and Update also sets isStopped every frame from the target state.
    /// </summary>
    private void OnTriggerEnter(Collider OtherTank)
    {
        if (OtherTank.CompareTag(Y_ThisTag))
        {
            Y_NavMeshAgent.isStopped = true;
        }

        if (OtherTank.CompareTag(Y_otherTag))
        {
            Y_NavMeshAgent.isStopped = true;
        }

    }
    private void OnTriggerExit(Collider OtherTank)
    {
        if (OtherTank.CompareTag(Y_ThisTag))
        {
            Y_NavMeshAgent.isStopped = false;
        }
        if (OtherTank.CompareTag(Y_otherTag))
        {
            Y_NavMeshAgent.isStopped = false;
        }
    }

    public void TakeDamage(float damageamount)
    {
        Y_TankCurentHeallth -= damageamount;
        SetHealthBar();
        // Further hits keep lowering health below zero, while IsDeid lets the death run only once.
        if (Y_TankCurentHeallth <= 0 && !IsDeid)
        {
            _Destroy();
        }
    }

    private void SetHealthBar()
    {
        HealthBarManager HB = Y_HealthBar.GetComponent<HealthBarManager>();
        HB.SetHealthBar(Y_TankCurentHeallth, Y_StartTankHealth);
    }

    private void _Destroy()
    {
        IsDeid = true;
        // Only tanks tagged Enemey lower the enemy count and add to the destroyed-tank progress.
        if (tag == "Enemey")
        {
            PlayerState.Y_EnemeyState--;
            PlayerState.CurrentDestroyTankToWin++;
        }

        // The first type flag that is set picks the sound and effect; a tank with no flag set is
        // removed without either.
        if (IsFlayer)
        {
            FindObjectOfType<AudioManager>().PlaySound("FlyTankAudioEXP");
            FindObjectOfType<ParticleManager>().PlayParticalSystem("SmallExplosionFBX", gameObject);

        }

        else if (IsBuggy)
        {
            FindObjectOfType<AudioManager>().PlaySound("BuggyTankAudioEXP");
            FindObjectOfType<ParticleManager>().PlayParticalSystem("SmallExplosionFBX", gameObject);

        }
        else if (IsHover)
        {
            FindObjectOfType<AudioManager>().PlaySound("HoverTankAudioEXP");
            FindObjectOfType<ParticleManager>().PlayParticalSystem("SmallExplosionFBX", gameObject);

        }
        else if (IsBoss)
        {
            FindObjectOfType<AudioManager>().PlaySound("BossTankAudioEXP");
            FindObjectOfType<ParticleManager>().PlayParticalSystem("BigExplosionFBX", gameObject);

        }
        // The object stays alive for 0.1 seconds after the effects start.
        Destroy(gameObject, 0.1f);
    }
}
