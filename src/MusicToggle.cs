/*
 * Keeps a UI toggle and the saved musicOn setting in step. Start copies the saved value into the
 * toggle, and OnCLick writes the toggle back, starts or stops the intro music through
 * StageController, and saves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MusicToggle : MonoBehaviour
{
    public Toggle toggle;
    GameObject stageController;
    StageController stageControllerScript;

    // Start is called before the first frame update
    void Start()
    {
        stageController = GameObject.FindGameObjectWithTag("GameController");
        stageControllerScript = stageController.GetComponent<StageController>();
        if (GameControl.control.musicOn == true) { toggle.isOn = true; }
        else toggle.isOn = false;
     
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The two checks are exclusive, so exactly one music call runs before the single Save at the
    /// end.
    /// </summary>
    public void OnCLick()
    {
        if (toggle.isOn == true)
        {
            GameControl.control.musicOn = true;
            stageControllerScript.PlayIntroMusic();
        }
        if (toggle.isOn == false)
        {
            GameControl.control.musicOn = false;
            stageControllerScript.StopIntroMusicNow();
        }
        GameControl.control.Save();
    }
}
