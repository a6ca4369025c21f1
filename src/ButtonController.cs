/*
 * Handles menu and in-game buttons. Each navigation handler stores a target scene in openLevel and
 * sets an Animator bool, and nextWindow later loads that scene. The component registers itself in
 * Global.buttonController and listens to Global.gameOver. PauseGame and EndOfPause share the
 * isActive flag to pause and resume, and the gameOver flag makes PauseGame reload the level
 * instead. The remaining handlers save ball choices and toggle mute settings through Global events
 * and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonController : MonoBehaviour
{
    private Animator animator;
    /// <summary>
    /// True while the pause window is open, or after a reload has been requested at game over.
    /// </summary>
    private bool isActive = false;
    /// <summary>
    /// Scene name for nextWindow; null means no navigation is pending.
    /// </summary>
    private string openLevel = null;
    private bool gameOver = false;
    private OpenBallController ballHelpWindow;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        Global.gameOver.AddListener(GameOver);
        Global.buttonController = this;
    }

    private void GameOver()
    {
        // Keeps repeated gameOver events from replaying the lose animation.
        if(!gameOver)
        {
            Global.stopGameMusic.Invoke();
            gameOver = true;
            animator.SetBool("Lose", true);
        }
    }

    public void PauseGame()
    {
        if(gameOver)
        {
            Global.click.Invoke();
            // After a loss, the button reloads the current scene through nextWindow instead of
            // pausing.
            openLevel = SceneManager.GetActiveScene().name;
            animator.SetBool("Reload", true);
            isActive = true;
        }
        else
        {
            if(!isActive)
            {
                Global.stopGame.Invoke();
                Global.click.Invoke();
                Global.stopGameMusic.Invoke();
                isActive = true;
                animator.SetBool("Pause", true);
            }
            else
            {
                // A second press closes the pause window, and the game resumes only when
                // EndOfPause runs with isActive false.
                isActive = false;
                animator.SetBool("Pause", false);
                Global.back.Invoke();
                Global.stopMainMusic.Invoke();
            }
        }
    }

    public void SelectedBall()
    {
        // Raises selectedBall until a scene has been chosen, and enableSelected after that.
        if(openLevel == null)
        {
            Global.selectedBall.Invoke();
        }
        else
        {
            Global.enableSelected.Invoke();
        }
    }

    public void SwitchBall(OpenBallController bull)
    {
        if(bull.open)
        {
            // Indices above 10 select the right ball: index 13 saves right = 3, while index 4
            // saves left = 4.
            if(bull.index > 10)
            {
                SaveManager.Instance.state.right = (byte)(bull.index - 10);
            }
            else
            {
                SaveManager.Instance.state.left = (byte)bull.index;
            }

            SaveManager.Instance.Save();
            Global.switchBall.Invoke();
        }
        else
        {
            bull.OpenHelpWindow();
            // Stored so CloseHelpWindow can close it; CloseHelpWindow needs this field set first.
            ballHelpWindow = bull;
        }
    }

    public void CloseHelpWindow()
    {
        // Checks the HelpWindow on the second child and clears its flag before closing, so a
        // second call does nothing.
        if(ballHelpWindow.transform.GetChild(1).GetComponent<HelpWindow>().isActive == true)
        {
            ballHelpWindow.transform.GetChild(1).GetComponent<HelpWindow>().isActive = false;
            ballHelpWindow.CloseHelpWindow();
        }
    }

    public void AnimationToMain()
    {
        animator.SetBool("ToMain", true);
    }

    public void EndOfPause()
    {
        if(!isActive)
        {
            Global.startGame.Invoke();
        }
    }

    public void PlayGame()
    {
        openLevel = "Game";
        animator.SetBool("NextWindow", true);
    }

    public void PlayGameScene()
    {
        openLevel = "PlayGame";
        animator.SetBool("NextWindow", true);
    }

    public void PlayNormalMode()
    {
        openLevel = "NormalMode";
        animator.SetBool("NextWindow", true);
    }

    public void Level1()
    {
        openLevel = "Level_01";
        animator.SetBool("NextWindow", true);
    }

    public void Level2()
    {
        openLevel = "Level_02";
        animator.SetBool("NextWindow", true);
    }

    public void Level3()
    {
        openLevel = "Level_03";
        animator.SetBool("NextWindow", true);
    }

    public void Level4()
    {
        openLevel = "Level_04";
        animator.SetBool("NextWindow", true);
    }

    public void Level5()
    {
        openLevel = "Level_05";
        animator.SetBool("NextWindow", true);
    }

    public void Customisation()
    {
        openLevel = "Customisation";
        animator.SetBool("NextWindow", true);
    }

    public void GameOverChoice()
    {
        SceneManager.LoadScene("Game");
        SceneManager.LoadScene("Main");
    }

    public void nextWindow()
    {
        // Does nothing until a handler has chosen a scene.
        if(openLevel != null)
        {
            SceneManager.LoadScene(openLevel);
        }
    }

    public void OpenMain()
    {
        SceneManager.LoadScene("Main");
    }

    public void OpenMainAnimation()
    {
        openLevel = "Main";
        animator.SetBool("NextWindow", true);
    }

    public void OpenSettings()
    {
        openLevel = "Settings";
        animator.SetBool("NextWindow", true);
    }

    public void OpenGlobalScore()
    {
        openLevel = "GlobalScore";
        animator.SetBool("NextWindow", true);
    }

    public void AsyncLoadScene()
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("LoadScene");
        asyncOperation.allowSceneActivation = true;
    }

    public void MuteMusic()
    {
        // Mute can only be toggled while the saved volume is not zero; the new state is saved as 0
        // for muted and 1 for sound on.
        if(PlayerPrefs.GetFloat("Music") != 0f)
        {
            Global.muteMusic = !Global.muteMusic;
            if(Global.muteMusic)
            {
                Global.stopAllMusic.Invoke();
            }
            else
            {
                Global.stopGameMusic.Invoke();
            }
            Global.switchMusic.Invoke();
            PlayerPrefs.SetInt("MuteMusic", (Global.muteMusic ? 0 : 1));
        }
    }

    public void MuteEffect()
    {
        // Follows the same rule as MuteMusic, for the effects channel.
        if(PlayerPrefs.GetFloat("Effect") != 0f)
        {
            Global.muteEffect = !Global.muteEffect;
            Global.switchEffect.Invoke();
            PlayerPrefs.SetInt("MuteEffect", (Global.muteEffect ? 0 : 1));
        }
    }
}
