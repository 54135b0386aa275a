/*
 * Runs a placed turret. Every half second, while current power covers the power needed,
 * UpdateTarget picks the nearest object tagged Y_EnemyTag within range. Each frame Update turns
 * the rotating part toward that target. When the fire countdown has run out and power suffices,
 * Update either starts a volley from the fire holes or toggles the laser beam. A laser turret
 * damages the target's TankController directly on the frame the beam turns on, and a second
 * countdown turns the beam off after Y_LaserEnabledTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Turret : MonoBehaviour
{
    [Header("FireManager")]
    public Transform[] Y_FireHole;
    public float Y_TurretRang;
    public float Y_FireRate;
    public GameObject Y_BulletPrefabe;
    //Laser
    public LineRenderer LaserLine;
    public float Y_LaserEnabledTime;
    public float Y_LaserDamageAmount;
    /// <summary>
    /// Seconds left in the beam's on time; only a laser turret counts it down.
    /// </summary>
    private float Y_LaserCuntDownTime;
    public Light Y_LaserLight;


    [Header("TurretManager")]
    public Transform Y_PartToRotationTurret;
    public string Y_EnemyTag;
    public float Y_SpeedTurretRotation;
    private float Y_FireCountDown;

    private Transform Y_Target;

    public GameObject Y_HealthBar;

    public bool IsLaserTurret;
    public bool IsRocketTurret;
    public bool IsBulletTurret;



    [HideInInspector]
    void Start()
    {
        InvokeRepeating("UpdateTarget", 0, 0.5f);
    }

    private void UpdateTarget()
    {
        // When power is short the method returns without touching Y_Target. The last target is
        // kept and Update keeps aiming at it, while its own power check blocks firing.
        if (PlayerState.Y_CurrentPower - PlayerState.Y_NeedPower >= 0)
        {
            float ShortDistance = Mathf.Infinity;
            GameObject NearstEnemt = null;
            GameObject[] _Enemyes = GameObject.FindGameObjectsWithTag(Y_EnemyTag);

            foreach (var Enemy in _Enemyes)
            {
                float nearstDistans = Vector3.Distance(transform.position, Enemy.transform.position);
                if (nearstDistans < ShortDistance)
                {
                    ShortDistance = nearstDistans;
                    NearstEnemt = Enemy;
                }
            }
            if (NearstEnemt != null && ShortDistance <= Y_TurretRang)
            {
                Y_Target = NearstEnemt.transform;
            }
            else
            {
                Y_Target = null;
            }
        }
        else
        {
            return;
        }
    }

    void Update()
    {
        // With no target, a laser turret's beam and light are switched off at once.
        if (Y_Target == null)
        {
            if (IsLaserTurret)
            {
                LaserLine.enabled = false;
                Y_LaserLight.enabled = false;
            }

            return;
        }
        // Aiming measures from the turret's own position rather than the rotating part's, and the
        // roll is kept at zero.
        Vector3 Derection = Y_Target.transform.position - (transform.position);
        Quaternion LookTarget = Quaternion.LookRotation(Derection);
        Vector3 TurritDirecat = Quaternion.Lerp(Y_PartToRotationTurret.rotation, LookTarget, Time.deltaTime * Y_SpeedTurretRotation).eulerAngles;
        Y_PartToRotationTurret.rotation = Quaternion.Euler(TurritDirecat.x, TurritDirecat.y, 0);

        // When the on time runs out with the beam showing, this call turns it off, because Laser()
        // toggles the beam.
        if (IsLaserTurret && Y_LaserCuntDownTime <= 0f & LaserLine.enabled)
        {
            Laser();
        }

        if (Y_FireCountDown <= 0f && PlayerState.Y_CurrentPower >= PlayerState.Y_NeedPower)
        {
            // Laser() turns the beam on and deals Y_LaserDamageAmount only if the beam is off at
            // this moment.
            if (IsLaserTurret)
            {
                Laser();
                Y_FireCountDown = Y_FireRate;
                Y_LaserCuntDownTime = Y_LaserEnabledTime;
            }
            else
            {

                StartCoroutine("Fire");
            }
            Y_FireCountDown = Y_FireRate;
        }
        Y_FireCountDown -= Time.deltaTime;

        if (IsLaserTurret)
        {
            Y_LaserCuntDownTime -= Time.deltaTime;
        }

    }

    private IEnumerator Fire()
    {
        // Example: with Y_FireRate 1 and three holes, shots are 1 / (3 + 1) = 0.25 seconds apart.
        // The last wait ends at 0.75 seconds, so the volley finishes before the next one.
        for (int i = 0; i < Y_FireHole.Length; i++)
        {
            // A null hole fires nothing but still takes its wait, so the spacing stays the same.
            if (Y_FireHole[i] != null)
            {
                if (IsBulletTurret)
                {
                    FindObjectOfType<AudioManager>().PlaySound("MachineGun");
                    FindObjectOfType<ParticleManager>().PlayParticalSystem
                        ("BulletHit", Y_FireHole[i].gameObject);


                }
                else if (IsRocketTurret)
                {
                    FindObjectOfType<AudioManager>().PlaySound("RocketLauncher");
                    FindObjectOfType<ParticleManager>().PlayParticalSystem
                        ("BulletHit", Y_FireHole[i].gameObject);


                }

                GameObject Bullet = Instantiate(Y_BulletPrefabe, Y_FireHole[i].position, Y_FireHole[i].rotation);
                BulletManager Y_BulletManager = Bullet.GetComponent<BulletManager>();

                if (Y_BulletManager != null)
                {
                    // The volley goes on after the target is lost; later bullets receive whatever
                    // Y_Target holds at that moment.
                    Y_BulletManager.SetBulletTarget(Y_Target, Y_EnemyTag);
                }
            }
            yield return new WaitForSeconds((Y_FireRate) / (Y_FireHole.Length + 1));
        }
    }

    private void Laser()
    {
        if (!LaserLine.enabled)
        {
            FindObjectOfType<AudioManager>().PlaySound("LaserFire");
            LaserLine.enabled = true;
            LaserLine.SetPosition(0, Y_FireHole[0].position);
            LaserLine.SetPosition(1, Y_Target.position);
            Y_LaserLight.enabled = true;
            Y_LaserLight.transform.position = Y_Target.transform.position;
            FindObjectOfType<ParticleManager>().PlayParticalSystem("LaserPFX", Y_Target.gameObject);
            // The target must carry a TankController, or this call throws.
            Y_Target.GetComponent<TankController>().TakeDamage(Y_LaserDamageAmount);

        }
        else if (LaserLine.enabled)
        {
            LaserLine.enabled = false;
            Y_LaserLight.enabled = false;
        }
    }
}
