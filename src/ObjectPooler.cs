using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the stage's reusable bullets and effects, one pool for each kind. A Get hands out a copy
/// that is not active; its caller places and activates it, and deactivates it to give it back.
/// </summary>
public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler current;

    /// <summary>
    /// A prefab, how many copies are made on Start, and whether more are made when all are in use.
    /// </summary>
    [System.Serializable]
    public class Pool
    {
        public GameObject prefab;
        public int amount;
        public bool willGrow;
        public List<GameObject> pooledObjects = new List<GameObject>();
    }

    public Pool bullet = new Pool();
    public Pool enemyBullet = new Pool();
    public Pool enemyFastBullet = new Pool();
    public Pool enemyTigerBullet = new Pool();
    public Pool friendlyBullet = new Pool();
    public Pool muzzleFire = new Pool();
    public Pool hitExplosion = new Pool();
    public Pool deathExplosion = new Pool();

    void Awake()
    {
        current = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        foreach (Pool pool in new[] { bullet, enemyBullet, enemyFastBullet, enemyTigerBullet, friendlyBullet, muzzleFire, hitExplosion, deathExplosion })
        {
            for (int i = 0; i < pool.amount; i++)
            {
                AddCopy(pool);
            }
        }
    }

    public GameObject GetPooledObject() { return Get(bullet); }
    public GameObject GetPooledObjectEnemy() { return Get(enemyBullet); }
    public GameObject GetPooledObjectEnemyFast() { return Get(enemyFastBullet); }
    public GameObject GetPooledObjectEnemyTiger() { return Get(enemyTigerBullet); }
    public GameObject GetPooledObjectFriendly() { return Get(friendlyBullet); }
    public GameObject GetPooledObjectMuzzleFire() { return Get(muzzleFire); }
    public GameObject GetPooledObjectHitExplosion() { return Get(hitExplosion); }
    public GameObject GetPooledObjectDeathExplosion() { return Get(deathExplosion); }

    /// <summary>
    /// A copy that is not active, a new one when all are in use and the pool may grow, else null.
    /// </summary>
    GameObject Get(Pool pool)
    {
        foreach (GameObject pooled in pool.pooledObjects)
        {
            if (!pooled.activeInHierarchy)
            {
                return pooled;
            }
        }
        if (pool.willGrow)
        {
            return AddCopy(pool);
        }
        return null;
    }

    GameObject AddCopy(Pool pool)
    {
        GameObject copy = Instantiate(pool.prefab);
        copy.SetActive(false);
        pool.pooledObjects.Add(copy);
        return copy;
    }
}
