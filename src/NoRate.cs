/*
 * Handles the two dismiss buttons of a rating prompt. Both reset countToRate to 0, save, hide the
 * panel, restore timeScale to 1 and reload the current scene. Never additionally sets noRate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NoRate : MonoBehaviour
{
    public GameObject panel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void OnClickNever()
    {
        GameControl.control.countToRate = 0;
        GameControl.control.noRate = true;
        GameControl.control.Save();
        panel.SetActive(false);
        // timeScale survives scene loads, so it is restored before reloading or the reloaded scene
        // would stay paused.
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void OnClickLater()
    {
        GameControl.control.countToRate = 0;
        GameControl.control.Save();
        panel.SetActive(false);
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
