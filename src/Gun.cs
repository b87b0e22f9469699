/*
 * Aims and fires a hostile turret. Every half second FindTargets picks the nearest Player
 * collider, or the nearest active Friendly collider, on layer 10 and stores it in target. Each
 * frame Update turns the body and the gun part toward that target and refreshes distance and
 * hasTarget. The Shoot coroutine reads those two fields every fireRate seconds and fires a pooled
 * bullet and muzzle flash when a ray from eyes hits a Player or Friendly collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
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
            // Clearing x and z leaves only the y and w parts, which is a turn about the vertical
            // axis, so the body only swings left and right while the gun part below also takes the
            // pitch.
            _lookRotation.x = 0;
            _lookRotation.z = 0;
            lookRotationGun = Quaternion.LookRotation(gunDirection);
            // t = deltaTime × RotationSpeed closes a share of the remaining angle each frame.
            // RotationSpeed 5 at 60 fps gives t ≈ 0.083, about 8% per frame, so the turn slows as
            // it nears the target.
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
            transform.rotation = Quaternion.Slerp(transform.rotation, transform.parent.rotation, Time.deltaTime * RotationSpeed);
            hasTarget = false;
        }

       

    }

    Transform FindTargets()
    {
        // Seeding closestDist with radius means only candidates strictly closer than radius can
        // win. With radius 10 and candidates 4 and 7 away, the one at 4 is kept. If none
        // qualifies, target becomes null.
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
            // The wait comes first, so no shot happens sooner than fireRate seconds after
            // enabling. With the trailing yield each cycle lasts fireRate plus one frame.
            yield return new WaitForSeconds(fireRate);

            

            if (distance < shootingDistance && hasTarget == true)
            {
                RaycastHit hit;

                // The first collider hit along eyes' forward axis must be a Player or Friendly, so
                // anything in between blocks the shot even while hasTarget is true.
                if (Physics.Raycast(eyes.position, eyes.transform.forward, out hit, 200000) && (hit.collider.CompareTag("Player") || hit.collider.CompareTag("Friendly")))
                    {

                    GameObject spawnedEnemyBullet = ObjectPooler.current.GetPooledObjectEnemy();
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
