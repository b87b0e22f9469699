using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One in every scene, tagged "GameController": the menu (build index 0) and each stage (build
/// index N for stage N). It counts the stage's kills, ends the battle won or lost, loads the chosen
/// stage and plays the intro music. Scene objects that a scene lacks are left alone.
/// </summary>
public class StageController : MonoBehaviour
{
    public int enemyLeft;
    public AudioSource introMusic;
    public GameObject missionFailedMessage;
    public MissionPanel missionPanel;
    public GameObject missionScreen;
    public GameObject ratePanel;
    public MyMain myMain;
    public int battlesToRate = 5;
    public int battlesToAds = 3;

    // Start is called before the first frame update
    void Start()
    {
        // LevelSelectIntro paused time before the load, and timeScale carries across scene loads.
        Time.timeScale = 1f;
        if (GameControl.control.musicOn)
        {
            PlayIntroMusic();
        }
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            return;
        }
        if (GameControl.control.missionScreenLoad && missionScreen)
        {
            missionScreen.SetActive(true);
        }
        if (!GameControl.control.noRate && GameControl.control.countToRate >= battlesToRate && ratePanel)
        {
            ratePanel.SetActive(true);
            Time.timeScale = 0f;
        }
        if (!GameControl.control.noAds && GameControl.control.countToAds >= battlesToAds && myMain)
        {
            myMain.PlayAVideo();
            GameControl.control.countToAds = 0;
        }
    }

    /// <summary>
    /// Called once for each enemy destroyed. The last one clears the stage: the next stage opens,
    /// the battle ends and the stage's MissionPanel leads back to the mission screen.
    /// </summary>
    public void DeleteEnemy()
    {
        GameControl.control.tanksDestroyed++;
        enemyLeft--;
        if (enemyLeft == 0)
        {
            if (GameControl.control.levelReached < GameControl.control.levelToLoad)
            {
                GameControl.control.levelReached = GameControl.control.levelToLoad;
            }
            GameControl.control.missionCompleted = true;
            // The killing hit adds its kill bonus after this call, so the battle ends once it is handled.
            Invoke("EndBattle", 0f);
            if (missionPanel)
            {
                missionPanel.ToMissionPanel();
            }
        }
    }

    /// <summary>
    /// The player, an escorted friend or the bullet allowance is lost: the message shows, the battle
    /// ends and the menu loads a few seconds later.
    /// </summary>
    public void MissionFailedMessage()
    {
        if (missionFailedMessage)
        {
            missionFailedMessage.SetActive(true);
        }
        EndBattle();
        Invoke("LoadMenu", 3f);
    }

    public void CheckScene()
    {
        SceneManager.LoadScene(GameControl.control.levelToLoad);
    }

    public void PlayIntroMusic()
    {
        if (introMusic)
        {
            introMusic.Play();
        }
    }

    public void StopIntroMusicNow()
    {
        if (introMusic)
        {
            introMusic.Stop();
        }
    }

    /// <summary>
    /// Won or lost, the mission's XP goes into the total that the rank rests on, the battle counts
    /// toward the rate prompt and the ads, and progress is saved.
    /// </summary>
    void EndBattle()
    {
        GameControl.control.XPTotal += GameControl.control.XPThisMission;
        GameControl.control.numberOfBattles++;
        GameControl.control.countToRate++;
        GameControl.control.countToAds++;
        GameControl.control.Save();
    }

    void LoadMenu()
    {
        SceneManager.LoadScene(0);
    }
}
