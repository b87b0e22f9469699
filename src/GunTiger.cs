/*
 * Turret controller for a hostile unit, sharing the scan, aim and fire cycle of the standard gun,
 * but its bullets come from the pooler's GetPooledObjectEnemyTiger call. A half-second scan writes
 * target. Update turns the body and the gun part and keeps distance and hasTarget current. The
 * Shoot coroutine reads only those fields plus a confirming raycast before spawning a pooled
 * bullet and muzzle flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunTiger : MonoBehaviour
{
    public Transform target;
    public float RotationSpeed;
    public float fireRate;
    public GameObject bullet;
    public Transform spawn;
    public Transform eyes;
    public Transform gun;
    public float distance;
    public float shootingDistance;
    Quaternion _lookRotation;
    Quaternion lookRotationGun;
    Vector3 _direction;
    Vector3 gunDirection;

    public bool hasTarget;
    public Collider[] Targets;
    private NavMeshAgent navi;
    private AudioSource audio;
    public AudioClip shoot;
    public float radius = 10;
    public GameObject muzzleFire;

    void OnEnable()
    {
        hasTarget = false;
        // StartCoroutine runs Shoot only up to its first wait here, so audio is assigned below
        // before the coroutine ever uses it.
        StartCoroutine(Shoot());
        navi = GetComponentInParent<NavMeshAgent>();
        audio = GetComponent<AudioSource>();
        InvokeRepeating("FindTargets", 0.5f, 0.5f);
    }

    void Update()
    {
        if (target != null && target.gameObject.activeInHierarchy == true)
        {
           
            // Set true first, then cleared by the range check below. The net result is true only
            // when the live target is within shootingDistance.
            hasTarget = true;
            _direction = target.position - transform.position;
            gunDirection = (target.position - transform.position).normalized;
            _lookRotation = Quaternion.LookRotation(_direction);
            _lookRotation.x = 0;
            _lookRotation.z = 0;
            lookRotationGun = Quaternion.LookRotation(gunDirection);
            // With RotationSpeed 4 at 50 fps, t = 0.08, so each frame closes about 8% of the
            // remaining angle and the turn slows as it lines up.
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * RotationSpeed);
            if (gun != null) { gun.rotation = Quaternion.Slerp(gun.rotation, lookRotationGun, Time.deltaTime * RotationSpeed); }
            distance = Vector3.Distance(transform.position, target.position);


            if (distance > shootingDistance)
            {
                hasTarget = false;
            }

            if (target.gameObject.activeInHierarchy == false)
            {
                hasTarget = false;
            }

           
        }

        if (target == null || target.gameObject.activeInHierarchy == false)
        {
            // When target is null or inactive the body eases back toward its parent's rotation, so
            // a parent transform is required.
            transform.rotation = Quaternion.Slerp(transform.rotation, transform.parent.rotation, Time.deltaTime * RotationSpeed);
            hasTarget = false;
        }

       

    }

    Transform FindTargets()
    {
        float closestDist = radius;
        Transform theTarget = null;

        // Checks to see if theres a viable target within the radius
        Targets = Physics.OverlapSphere(transform.position, radius, (1 << 10));

        foreach (var entities in Targets)
        {
            // Only layer 10 is scanned. A Player qualifies whatever its active state, while a
            // Friendly only counts when active in the hierarchy.
            if (entities && ((entities.tag == "Player") || ((entities.tag == "Friendly") && entities.gameObject.activeInHierarchy)))
            {
                float currDist = Vector3.Distance(transform.position, entities.transform.position);

                if (currDist < closestDist)
                {
                    closestDist = currDist;
                    theTarget = entities.transform;
                }

            }
        }

        target = theTarget;
        return theTarget;
    }

    IEnumerator Shoot()
    {
        while (true)
        {
            yield return new WaitForSeconds(fireRate);



            if (distance < shootingDistance && hasTarget == true)
            {
                RaycastHit hit;

                // The ray from eyes must first strike a Player or Friendly, so an obstacle in
                // front cancels the shot even with a valid target.
                if (Physics.Raycast(eyes.position, eyes.transform.forward, out hit, 200000) && (hit.collider.CompareTag("Player") || hit.collider.CompareTag("Friendly")))
                {

                    // The bullet is placed at spawn's pose before activation, so it starts from
                    // the muzzle.
                    GameObject spawnedEnemyBullet = ObjectPooler.current.GetPooledObjectEnemyTiger();
                    spawnedEnemyBullet.transform.position = spawn.position;
                    spawnedEnemyBullet.transform.rotation = spawn.rotation;
                    spawnedEnemyBullet.SetActive(true);
                    audio.PlayOneShot(shoot, 0.7F);


                    GameObject spawnedMuzzleFire = ObjectPooler.current.GetPooledObjectMuzzleFire();
                    spawnedMuzzleFire.transform.position = spawn.position;
                    spawnedMuzzleFire.transform.rotation = spawn.rotation;
                    spawnedMuzzleFire.SetActive(true);
                }
                
            }
            yield return null;
        }
    }
}
