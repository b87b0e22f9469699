/*
 * Aims and fires a friendly turret at enemies. Every half second FindTargets keeps the nearest
 * active Enemy-tagged collider on layer 10 as target. Update rotates the whole object toward it
 * and sets hasTarget only while the target is in range, active and not tagged Dead. The Shoot
 * coroutine fires a pooled friendly bullet plus a freshly instantiated muzzle flash each fireRate
 * seconds when a ray from eyes first hits an Enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunFriendly : MonoBehaviour
{
    public GameObject stageController;
    public GameObject home;
    StageController stageControllerScript;

    public Transform target;
    public float RotationSpeed;
    public float fireRate;
    public GameObject bullet;
    public Transform spawn;
    public Transform eyes;
    public float distance;
    public float shootingDistance;
    Quaternion _lookRotation;
    Vector3 _direction;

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
        // stageController has to be assigned before enabling. Otherwise this lookup throws and the
        // scan below is never scheduled.
        stageControllerScript = stageController.GetComponent<StageController>();
        InvokeRepeating("FindTargets", 0.5f, 0.5f);
    }

    void Update()
    {
        if (target != null && target.gameObject.activeInHierarchy == true)
        {
           
            hasTarget = true;
            // Unlike the hostile turrets, the full look rotation is applied here with no axis
            // cleared, so this object both yaws and pitches toward the target.
            _direction = (target.position - transform.position).normalized;
            _lookRotation = Quaternion.LookRotation(_direction);
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * RotationSpeed);
            distance = Vector3.Distance(transform.position, target.position);

            if (distance > shootingDistance)
            {
                hasTarget = false;
            }

            if (target.gameObject.activeInHierarchy == false)
            {
                hasTarget = false;
            }

            // A target tagged Dead keeps being tracked and aimed at, but it can no longer be fired
            // on. The next scan drops it because it is no longer tagged Enemy.
            if (target.gameObject.tag == "Dead")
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
        float closestDist = radius;
        Transform theTarget = null;

        // Checks to see if theres a viable target within the radius
        Targets = Physics.OverlapSphere(transform.position, radius, (1 << 10));

        foreach (var entities in Targets)
        {
            // The GameObject has to be active as well as tagged Enemy. Among those, the nearest
            // one strictly inside radius wins, e.g. with enemies 5 and 8 away and radius 10, the
            // one at 5.
            if (entities && (entities.tag == "Enemy") && entities.gameObject.activeInHierarchy == true)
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
            // Each cycle waits fireRate seconds plus one frame from the trailing yield.
            yield return new WaitForSeconds(fireRate);
            RaycastHit hit;

            if (distance < shootingDistance && hasTarget==true)
            {
               

                if (Physics.Raycast(eyes.position, eyes.transform.forward, out hit, 200000) && hit.collider.CompareTag("Enemy"))
                {

                    GameObject spawnedFriendlyBullet = ObjectPooler.current.GetPooledObjectFriendly();
                    spawnedFriendlyBullet.transform.position = spawn.position;
                    spawnedFriendlyBullet.transform.rotation = spawn.rotation;
                    spawnedFriendlyBullet.SetActive(true);
                    audio.PlayOneShot(shoot, 0.7F);

                    // The muzzle flash is a new instance on every shot, not a pooled object.
                    Instantiate(muzzleFire, spawn.position, spawn.rotation);
                }
                
            }
            yield return null;
        }
    }
}
