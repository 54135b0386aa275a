/*
 * Gives a base health, a turret that fires paired homing bullets at the nearest object carrying
 * the enemy tag within range, and an end-of-game flag when it falls. Start schedules a target
 * search every half second. Update counts down and fires only while a target is held, and each
 * bullet is handed that target and tag. Damage arrives through TakeDamage, which refreshes the
 * health bar and triggers destruction once.
 */
using UnityEngine;

public class Bass : MonoBehaviour
{
    public float Y_BassStartHealth;
    public float Y_BassCurentHealth;

    public float Y_TurretRang;
    public Transform FireHole1;
    public Transform FireHole2;

    private Transform Y_BassTarget;

    private float Y_BassFireCountDown;
    public float Y_BaseFireRate;

    public string Y_PlayerTag;
    public string Y_EnemeyTag;


    public GameObject Y_BulletPrefabe;
    public GameObject Y_HealthBar;



    private bool IsDeid;

    // Start is called before the first frame update
    void Start()
    {
        Y_BassFireCountDown = 0.5f;
        Y_BassCurentHealth = Y_BassStartHealth;
        InvokeRepeating("UpdateTarget",0f, 0.5f);
    }

    void UpdateTarget()
    {
        // Starting at infinity lets the first tagged object become the candidate; with none found,
        // the target ends up null.
        float shortestDisyance = Mathf.Infinity;
        GameObject nearestTarget = null;

        GameObject[] Target = GameObject.FindGameObjectsWithTag(Y_EnemeyTag);
        foreach(GameObject TankTarget in Target)
        {
            float disyanceToBass = Vector3.Distance(transform.position, TankTarget.transform.position);
            if(disyanceToBass < shortestDisyance)
            {
                shortestDisyance = disyanceToBass;
                nearestTarget = TankTarget;
            }
        }

        // Only the nearest object is checked against range, which is enough: if it is too far,
        // every other one is too.
        if (nearestTarget != null && shortestDisyance <= Y_TurretRang)
        {
            Y_BassTarget = nearestTarget.transform;
        }
        else
        {
            Y_BassTarget = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Y_BassTarget != null)
        {
            // The countdown only runs while a target is held, so it freezes when none is in range;
            // a fire rate of 2 resets it to 0.5 seconds between volleys.
            if(Y_BassFireCountDown <= 0)
            {
                Fire();
                Y_BassFireCountDown = 1 / Y_BaseFireRate;
            }
            Y_BassFireCountDown -= Time.deltaTime;
        }   
        return;
    }

    public void TakeDamage(float damage)
    {
        Y_BassCurentHealth -= damage;
        SetHealthBar();
        // The flag stops a second hit during the 0.1-second removal delay from repeating the
        // explosion, sound and game-state change.
        if(Y_BassCurentHealth <= 0 && !IsDeid)
        {
            Destroy();
        }
    }

    void Destroy()
    {
        IsDeid = true;
        FindObjectOfType<ParticleManager>().PlayParticalSystem("BigExplosionFBX",gameObject);
        FindObjectOfType<AudioManager>().PlaySound("BassDesrtroy");
        // The base's own tag string decides the outcome: "Player" loses the game and "Enemey" wins
        // it.
        if(Y_PlayerTag == "Player")
        {
            PlayerState.GameOver = true;
        }
        else if(Y_PlayerTag == "Enemey")
        {
            PlayerState.GameWin = true;
        }
        Destroy(gameObject, 0.1f);
    }

    void Fire()
    {
        FindObjectOfType<AudioManager>().PlaySound("BassFire");

        GameObject bulletGo = Instantiate(Y_BulletPrefabe, FireHole1.position, FireHole1.rotation);
        GameObject bulletGo2 = Instantiate(Y_BulletPrefabe, FireHole2.position, FireHole2.rotation);
        BulletManager bullet = bulletGo.GetComponent<BulletManager>();
        BulletManager bullet2 = bulletGo2.GetComponent<BulletManager>();
        if (bullet != null)
        {
            bullet.SetBulletTarget(Y_BassTarget,Y_EnemeyTag);
        }
        if (bullet2 != null)
        {
            bullet2.SetBulletTarget(Y_BassTarget,Y_EnemeyTag);
        }
    }

    void SetHealthBar()
    {
        HealthBarManager healthBar = Y_HealthBar.GetComponent<HealthBarManager>();
        if (healthBar != null)
        {
            healthBar.SetHealthBar(Y_BassCurentHealth,Y_BassStartHealth);
        }
    }
}
