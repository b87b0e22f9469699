using UnityEngine;

public class MissionPanelLevelCheck : MonoBehaviour
{
    public GameObject stageController;
    public StageInitialController stageControllerScript;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        // Runs every time the panel is enabled. stageControllerScript must be assigned in the
        // inspector.
        stageControllerScript.CheckLevels();
    }
}
