/*
 * Turns on up to five objects as StageController's enemy count falls. Each frame, Update copies
 * enemyLeft and activates each object whose threshold is above it. Objects are never switched off
 * again here.
 */
using UnityEngine;

public class KillsToActivate : MonoBehaviour

{
    GameObject stageController;
    StageController stageControllerScript;
    public float enemyLeft;
    public GameObject enableObject1;
    public GameObject enableObject2;
    public GameObject enableObject3;
    public GameObject enableObject4;
    public GameObject enableObject5;




    // Start is called before the first frame update
    void Start()
    {
        stageController = GameObject.FindGameObjectWithTag("GameController");
        stageControllerScript = stageController.GetComponent<StageController>();
    }

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The thresholds are cumulative. At enemyLeft 10, objects one to three are active. At 3,
        // all five are.
        enemyLeft = stageControllerScript.enemyLeft;
        if (enemyLeft < 21) { enableObject1.SetActive(true); }
        if (enemyLeft < 17) { enableObject2.SetActive(true); }
        // Objects three to five are checked before use and may be left unassigned. Objects one and
        // two must be set.
        if (enemyLeft < 12 && enableObject3) { enableObject3.SetActive(true); }
        if (enemyLeft < 7 && enableObject4) { enableObject4.SetActive(true); }
        if (enemyLeft < 4 && enableObject5) { enableObject5.SetActive(true); }


    }
}
