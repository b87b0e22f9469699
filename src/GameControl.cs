/*
 * Keeps one long-lived GameControl that holds the player's progress, upgrade levels, statistics
 * and settings, and writes them to or reads them from player.dat in the persistent data folder
 * with BinaryFormatter. Awake keeps the first instance alive across scene loads, destroys any
 * later one and then loads the file. Start clears the per-mission flags and sets noAds from a
 * purchase check. Save copies the fields into a PlayerData object and serializes it, Load copies
 * them back, and Test zeroes progress and statistics and saves at once.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameControl : MonoBehaviour {
    /// <summary>
    /// Static handle to the surviving instance. It is set in Awake by the first instance to wake,
    /// and DontDestroyOnLoad keeps that instance through scene changes.
    /// </summary>
    public static GameControl control;

    [SerializeField] public bool musicOn=true;

    [SerializeField] public int levelReached;
    [SerializeField] public int levelToLoad;
    [SerializeField] public float XP;
    [SerializeField] public float XPThisMission;
    [SerializeField] public float XPTotal;
    [SerializeField] public int reloadLevel;
    [SerializeField] public int reloadCost;
    [SerializeField] public bool missionScreenLoad;
    [SerializeField] public float bounceChanceLevel;
    [SerializeField] public int rotationLevel;
    [SerializeField] public int armourLevel;
    [SerializeField] public int damageLevel;
    [SerializeField] public int speedLevel;
    [SerializeField] public int numberOfBullets;
    [SerializeField] public int damageThisMission;
    [SerializeField] public bool missionCompleted;
    [SerializeField] public bool defendFriend;
    [SerializeField] public bool specialBullet;
    [SerializeField] public int tanksDestroyed;
    [SerializeField] public int timesDied;
    [SerializeField] public int numberOfBattles;
    [SerializeField] public int rank;
    [SerializeField] public int oldRank;
    [SerializeField] public bool limitedBullets;
    [SerializeField] public bool specialPlayerBulletDamage;
    [SerializeField] public bool specialPlayerBulletReload;
    [SerializeField] public bool tankDamaged;
    [SerializeField] public bool badGears;
    [SerializeField] public bool playerIsDead;
    [SerializeField] public bool noAds;
    [SerializeField] public int countToAds;
    [SerializeField] public int countToRate;
    [SerializeField] public bool noRate;

    void Awake()

    {

     // The first instance claims the static slot. Any later copy, such as one in a scene that is
     // loaded again, is destroyed so only one set of fields holds the game state.
     if(control == null)

     {

         DontDestroyOnLoad(gameObject);

         control = this;

     }

     else if(control != this)

     {

       Destroy(gameObject);

     }
     // Load runs in both branches. Destroy takes effect only at the end of the frame, so a
     // duplicate still reads the file before it goes away.
     Load();
    }

    // Start is called before the first frame update
    void Start()
    {
      // Start runs after Awake's Load, so these three loaded values are always replaced with false
      // at startup.
      missionCompleted=false;
      specialBullet=false;
      defendFriend=false;
      // noAds is set only here, from the purchase record for the "remove_ads" product. Save never
      // writes it, so it is not kept in player.dat.
      noAds=SIS.DBManager.isPurchased("remove_ads");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The file holds only the fields copied below. noAds, countToAds and the state flags from
    /// limitedBullets through playerIsDead are not stored.
    /// </summary>
    public void Save() {
      BinaryFormatter bf = new BinaryFormatter();
      // File.Create replaces any existing save, so each call keeps just the latest state.
      FileStream file = File.Create(Application.persistentDataPath + "/player.dat");
      PlayerData data = new PlayerData();
      data.levelReached = levelReached;
      data.levelToLoad = levelToLoad;
      data.XP = XP;
      data.XPThisMission = XPThisMission;
      data.XPTotal = XPTotal;
      data.reloadCost = reloadCost;
      data.reloadLevel = reloadLevel;
      data.missionScreenLoad = missionScreenLoad;
      data.bounceChanceLevel = bounceChanceLevel;
      data.rotationLevel = rotationLevel;
      data.armourLevel = armourLevel;
      data.damageLevel = damageLevel;
      data.speedLevel = speedLevel;
      data.numberOfBullets = numberOfBullets;
      data.damageThisMission = damageThisMission;
      data.missionCompleted = missionCompleted;
      data.defendFriend = defendFriend;
      data.specialBullet = specialBullet;
      data.tanksDestroyed = tanksDestroyed;
      data.timesDied = timesDied;
      data.numberOfBattles = numberOfBattles;
      data.rank = rank;
      data.oldRank=oldRank;
      data.musicOn = musicOn;
      data.countToRate=countToRate;
      data.noRate=noRate;
      bf.Serialize(file, data);
      file.Close();
    }

    public void Load()
    {
      // With no save file, as on a first run, every field keeps its inspector or default value.
      if(File.Exists(Application.persistentDataPath +"/player.dat"))
      {
        BinaryFormatter bf = new BinaryFormatter();
        // The binder limits deserialization to PlayerData. Any other type in the file throws; the
        // file is closed, and Load does not catch the exception.
        bf.Binder = new PlayerDataBinder();
        PlayerData data;
        using (FileStream file = File.Open(Application.persistentDataPath + "/player.dat", FileMode.Open))
        {
          // An empty, cut-off or foreign file makes Deserialize throw. Control then leaves Load
          // before any field is copied.
          data = (PlayerData)bf.Deserialize(file);
        }
        // The fields are copied back with the same names that Save wrote, so a value survives the
        // round trip only when it appears in both lists.
        levelReached = data.levelReached;
        levelToLoad = data.levelToLoad;
        XP = data.XP;
        XPThisMission = data.XPThisMission;
        XPTotal = data.XPTotal;
        reloadLevel = data.reloadLevel;
        reloadCost = data.reloadCost;
        missionScreenLoad = data.missionScreenLoad;
        bounceChanceLevel = data.bounceChanceLevel;
        rotationLevel = data.rotationLevel;
        armourLevel = data.armourLevel;
        damageLevel = data.damageLevel;
        speedLevel = data.speedLevel;
        numberOfBullets = data.numberOfBullets;
        damageThisMission = data.damageThisMission;
        missionCompleted = data.missionCompleted;
        defendFriend = data.defendFriend;
        specialBullet = data.specialBullet;
        tanksDestroyed = data.tanksDestroyed;
        timesDied = data.timesDied;
        numberOfBattles = data.numberOfBattles;
        rank = data.rank;
        oldRank = data.oldRank;
        musicOn = data.musicOn;
        countToRate=data.countToRate;
        noRate=data.noRate;
      }
    }

    /// <summary>
    /// Zeroes the upgrade levels, XP, rank and battle statistics, then saves them. reloadCost,
    /// levelToLoad, the settings and the rating counters keep their current values.
    /// </summary>
    public void Test()
    {
      rotationLevel = 0;
      reloadLevel = 0;
      armourLevel = 0;
      damageLevel = 0;
      speedLevel = 0;
      bounceChanceLevel = 0;
      XP = 0f;
      tanksDestroyed = 0;
      timesDied = 0;
      numberOfBattles = 0;
      XPTotal = 0f;
      rank = 0;
      oldRank = 0;
      levelReached = 0;
      // These lines and the Save call go through the static instance. When this object is the
      // surviving one, they act on the same fields again.
      control.XP = 0;
      control.rotationLevel = 0;
      control.Save();
    }
}

sealed class PlayerDataBinder : SerializationBinder {
    public override System.Type BindToType(string assemblyName, string typeName)
    {
      // The match uses only the type's full name. assemblyName is not checked.
      if(typeName == typeof(PlayerData).FullName)
      {
        return typeof(PlayerData);
      }
      throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}

/// <summary>
/// This is the serialized form of the save data. Its field names must match what Save and Load
/// copy.
/// </summary>
[System.Serializable]
class PlayerData {
    public bool musicOn;
    public int levelReached;
    public int levelToLoad;
    public float XP;
    public float XPThisMission;
    public float XPTotal;
    public int reloadLevel;
    public int reloadCost;
    public bool missionScreenLoad;
    public float bounceChanceLevel;
    public int rotationLevel;
    public int armourLevel;
    public int damageLevel;
    public int speedLevel;
    public int numberOfBullets;
    public int damageThisMission;
    public bool missionCompleted;
    public bool defendFriend;
    public bool specialBullet;
    public int tanksDestroyed;
    public int timesDied;
    public int numberOfBattles;
    public int rank;
    public int oldRank;
    public bool limitedBullets;
    public bool specialPlayerBulletDamage;
    public bool specialPlayerBulletReload;
    public bool tankDamaged;
    public bool badGears;
    public bool playerIsDead;
    /// <summary>
    /// These initializers give the values for a PlayerData made with new before Save overwrites
    /// them.
    /// </summary>
    public int countToRate=0;
    public bool noRate=false;

}
