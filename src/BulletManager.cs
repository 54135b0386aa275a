/*
 * Moves a homing projectile toward a target each frame. When it touches a collider with the target
 * tag, it deals either direct damage or explosion damage scaled by distance. The firer must call
 * SetBulletTarget right after creating it, because Update destroys a bullet that has no target.
 * Damage goes to the first tank, node or base component found on the collider, and the bullet then
 * removes itself after 0.1 seconds.
 */
using UnityEngine;

public class BulletManager : MonoBehaviour
{
    public float Y_BulletSpeed;
    public float Y_BulletRotateSpeed;

    private Transform Y_BulletTarget;

    public float Y_ExplosionRadius;

    private string Y_TargetTag;
    public string Y_PlayerTag;
    public string Y_EnemeyTag;

    public float Y_DamageAmount;
    public float Y_ExplosionForce;

    private Rigidbody Y_RigidBody;


    bool IsDeid;
    // Start is called before the first frame update
    void Start()
    {
        IsDeid = false;
        Y_RigidBody = GetComponent<Rigidbody>();
        FindObjectOfType<ParticleManager>().PlayParticalSystem("RocketTrail",gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // The bullet is dropped once its target has been destroyed or no longer carries the tag it
        // was aimed at.
        if (Y_BulletTarget == null || !Y_BulletTarget.CompareTag(Y_TargetTag))
        {
            Destroy(gameObject);
            return;
        }
        
        // Direction is recomputed every frame from the target's current position, so the bullet
        // follows a moving target at a fixed speed per second.
        Vector3 dir = Y_BulletTarget.position - Y_RigidBody.position;
        transform.Translate(dir.normalized * Y_BulletSpeed * Time.deltaTime,Space.World);

        transform.LookAt(Y_BulletTarget);
    }

    public void SetBulletTarget(Transform Target , string BulletTargetTag)
    {
        Y_TargetTag = BulletTargetTag;
        Y_BulletTarget = Target;
    }

    void OnTriggerEnter(Collider TargetCol)
    {
        if(TargetCol.CompareTag(Y_TargetTag))
        {
            HitTarget(TargetCol);
        }
    }

    void HitTarget(Collider EnemeyCollider)
    {
        // The flag makes each bullet hit once, even if more triggers arrive during its 0.1-second
        // removal delay.
        if(!IsDeid)
        {
            // A positive radius selects area damage; zero or less hits only the collider touched.
            if (Y_ExplosionRadius > 0)
            {
                FindObjectOfType<ParticleManager>().PlayParticalSystem("RocketExplosionFBX",gameObject);

                Explosion();
            }
            else
            {
                FindObjectOfType<ParticleManager>().PlayParticalSystem("BulletHit",gameObject);

                Damage(EnemeyCollider, Y_DamageAmount, Y_TargetTag);
            }
            IsDeid = true;
        }
    }

    void Explosion()
    {
        // Only colliders with the target tag and a Rigidbody take force and damage; any others
        // inside the sphere are skipped.
        Collider[] colliders = Physics.OverlapSphere(transform.position, Y_ExplosionRadius);

        foreach (Collider col in colliders)
        {
            if (col.CompareTag(Y_TargetTag))
            {
                Rigidbody colRigidBody = col.GetComponent<Rigidbody>();
                if (colRigidBody)
                {
                    colRigidBody.AddExplosionForce(Y_ExplosionForce, transform.position,
                    Y_ExplosionRadius);
                    float distance = Vector3.Distance(col.transform.position, transform.position);
                    // Damage falls off linearly: radius 4 at distance 1 gives 0.75 of full damage, and a
                    // collider whose centre lies beyond the radius takes none.
                    float damagePrecent = Mathf.Clamp((Y_ExplosionRadius - distance) / Y_ExplosionRadius, 0, 1);

                    float sclededDamage = damagePrecent * Y_DamageAmount;

                    Damage(col, sclededDamage, Y_TargetTag);
                }
            }
        }
    }

    void Damage(Collider DamageColl, float DamageAmount, string TargetTag)
    {
        if (DamageColl.CompareTag(TargetTag))
        {
            TankController tank = DamageColl.GetComponent<TankController>();
            Bass bass = DamageColl.GetComponent<Bass>();
            NodeManager node = DamageColl.GetComponent<NodeManager>();

            // Checked in the order tank, node, base, so a collider with several of these
            // components is damaged through the first one only.
            if(tank != null)
            {
                tank.TakeDamage(DamageAmount);
                Destroy(gameObject, 0.1f);
            }
            else if(node != null)
            {
                node.TakeDamage(DamageAmount);
                Destroy(gameObject, 0.1f);
            }
            else if(bass != null)
            {
                bass.TakeDamage(DamageAmount);
                Destroy(gameObject, 0.1f);
            }
        }
    }
}
