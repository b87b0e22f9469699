/*
 * Ends a mission when the Player enters this trigger. It shows endPanel, fades the intro image in,
 * and four seconds later hides the panels, loads scene 0 and saves the mission-screen flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionPanel : MonoBehaviour
{
    public GameObject endPanel;
    public Image intro;
    Color colorToFadeTo;
    public GameObject MissionPanelActivate;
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

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ToMissionPanel();
        }
    }

    public void ToMissionPanel()
    {
        endPanel.SetActive(true);
        colorToFadeTo = new Color(100f, 100f, 100f, 255f);
        // The fade takes 3 s and ignores timeScale.
        intro.CrossFadeAlpha(1f, 3f, true);
        // Invoke runs on scaled time, so the 4 s delay stalls while timeScale is 0. The string
        // must match the method name exactly.
        Invoke("MisionPanel", 4f);

    }

    void MisionPanel()
    {
        endPanel.SetActive(false);
        MissionPanelActivate.SetActive(true);
        gameObject.SetActive(false);
        // The scene load finishes after this frame, so the flag and Save below still run.
        SceneManager.LoadScene(0);
        GameControl.control.missionScreenLoad = true;
        GameControl.control.Save();
    }
}
