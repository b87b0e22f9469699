using UnityEngine;

public class LevelSelectIntro : MonoBehaviour
{
    public int level;
    public GameObject thisPanel;
    GameObject stageController;
    StageController stageControllerScript;

    // Start is called before the first frame update
    void Start()
    {
        stageController = GameObject.FindGameObjectWithTag("GameController");
        stageControllerScript = stageController.GetComponent<StageController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClick()
    {
        // Pauses game time. Nothing in this method sets it back.
        Time.timeScale = 0;
        GameControl.control.levelToLoad = level;
        // The chosen level is saved before CheckScene runs.
        GameControl.control.Save();
        stageControllerScript.CheckScene();
        thisPanel.SetActive(false);
    }
}
