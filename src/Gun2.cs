/*
 * Turret controller with the same scan, aim and fire cycle as the standard hostile gun. It differs
 * only in drawing its bullets from the pooler's GetPooledObjectEnemyFast call. The half-second
 * scan writes target. Update derives distance and hasTarget from it and turns the body and gun
 * part. The Shoot coroutine fires only when both of those fields allow it and a ray from eyes
 * confirms a Player or Friendly in front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun2 : MonoBehaviour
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
        StartCoroutine(Shoot());
        navi = GetComponentInParent<NavMeshAgent>();
        audio = GetComponent<AudioSource>();
        // The first scan runs 0.5 s after enabling and then every 0.5 s, so target stays at
        // whatever it held before for up to half a second.
        InvokeRepeating("FindTargets", 0.5f, 0.5f);
    }

    void Update()
    {
        if (target != null && target.gameObject.activeInHierarchy == true)
        {

            hasTarget = true;
            _direction = target.position - transform.position;
            gunDirection = (target.position - transform.position).normalized;
            _lookRotation = Quaternion.LookRotation(_direction);
            // Zeroing x and z keeps only the y and w parts, so the body turns about the vertical
            // axis alone. The gun part gets the unmodified lookRotationGun.
            _lookRotation.x = 0;
            _lookRotation.z = 0;
            lookRotationGun = Quaternion.LookRotation(gunDirection);
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * RotationSpeed);
            if (gun != null) { gun.rotation = Quaternion.Slerp(gun.rotation, lookRotationGun, Time.deltaTime * RotationSpeed); }
            // distance is refreshed only while a live target exists. Shoot also needs hasTarget,
            // which every branch clears when there is no target, so an old distance cannot cause a
            // shot by itself.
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
            // With no live target the body eases back to its parent's rotation. This step needs a
            // parent transform.
            transform.rotation = Quaternion.Slerp(transform.rotation, transform.parent.rotation, Time.deltaTime * RotationSpeed);
            hasTarget = false;
        }



    }

    Transform FindTargets()
    {
        // Only candidates strictly closer than radius can replace the seed. With radius 10 and
        // hits at 3 and 9, the one at 3 wins.
        float closestDist = radius;
        Transform theTarget = null;

        // Checks to see if theres a viable target within the radius
        Targets = Physics.OverlapSphere(transform.position, radius, (1 << 10));

        foreach (var entities in Targets)
        {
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

                if (Physics.Raycast(eyes.position, eyes.transform.forward, out hit, 200000) && (hit.collider.CompareTag("Player") || hit.collider.CompareTag("Friendly")))
                {

                    // Position and rotation are set before SetActive(true), so the bullet is
                    // enabled already at the spawn pose.
                    GameObject spawnedEnemyBullet = ObjectPooler.current.GetPooledObjectEnemyFast();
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
