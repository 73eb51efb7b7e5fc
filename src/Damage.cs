/*
 * Removes this object, first spawning the optional Effect, which is itself removed after three
 * seconds. This happens when the timer runs out, when a collider named with "Trigger" is entered,
 * or on a collision with anything whose name lacks "Truck". Trigger hits and collisions also pass
 * damage to DynamicObject.ObjectHit.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    public float ExplosionRadius = 20.0f;
    public float ExplosionForce = 1000.0f;

    public bool Explosive = false;
    public bool HitedActive = true;
    /// <summary>
    /// Zero or less turns off the timed removal checked in Update; otherwise the object goes
    /// TimeActive seconds after Start.
    /// </summary>
    public float TimeActive = 0f;
    public int damage = 10;
    public GameObject Effect;
    private float startTime;

    private void Start()
    {
        startTime = Time.time;
    }

    public void Active()
    {
        if (Effect)
        {
            GameObject explosion = Instantiate(Effect, transform.position, transform.rotation) as GameObject;
            Destroy(explosion, 3.0f);
            
        }
        Destroy(gameObject);

    }

    private void Update()
    {
        if (TimeActive > 0)
        {
            if (Time.time >= startTime + TimeActive)
            {
                Active();
            }
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if(collider.gameObject.name.Contains("Trigger"))
        {
            Active();
            collider.GetComponent<DynamicObject>().ObjectHit(damage);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!collision.gameObject.name.Contains("Truck"))
        {
            Active();
        }
       
        // This runs even when the truck was hit and Active was skipped. Destroy takes effect at
        // the end of the frame, so the area damage below still runs after Active.
        Collider[] colliders = Physics.OverlapSphere(collision.contacts[0].point, ExplosionRadius);

        foreach (Collider hit in colliders)
        {
            if (hit.gameObject.name.Contains("Trigger"))
            {
                // Integer division gives colliders in the radius half the damage: 10 gives 5, and
                // 11 also gives 5.
                hit.GetComponent<DynamicObject>().ObjectHit(damage / 2);
            }
        }
        
    } 
}
