/*
 * Handles retry, next-level and skip, storing progress in PlayerPrefs under level1 and
 * levelnumber. Once level1 reaches the last build index, every later advance loads a random scene
 * from index 1 up, never scene 0. Each load stops the background audio first. A scene load by
 * index takes effect on the next frame, so the state change and ad calls after it still run in the
 * current scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    void Start()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    public void RetryLevel()
    {
        SoundManager.instance.bgAudioSource.enabled = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Constant.instance.changeState(Constant.GameState.levelLoaded);
        AdManager.instance.ShowAd("");
    }

    public void NextLevel()
    {
        SoundManager.instance.bgAudioSource.enabled = false;
        // For example, with 6 scenes in build settings, a level1 of 5 or more picks a random index
        // from 1 to 5, because Random.Range with ints excludes its maximum. Smaller values load
        // the next build index.
        if (PlayerPrefs.GetInt("level1", 1)>= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(Random.Range(1, SceneManager.sceneCountInBuildSettings));

            // level1 keeps growing past the scene count, so every later advance stays random.
            PlayerPrefs.SetInt("level1", PlayerPrefs.GetInt("level1", 1) + 1);
            Constant.instance.changeState(Constant.GameState.levelLoaded);

        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            PlayerPrefs.SetInt("level1", PlayerPrefs.GetInt("level1", 1) + 1);
            Constant.instance.changeState(Constant.GameState.levelLoaded);
        }
        // levelnumber counts every advance regardless of which scene was loaded.
        PlayerPrefs.SetInt("levelnumber", PlayerPrefs.GetInt("levelnumber", 1) + 1);

        AdManager.instance.ShowAd("");
    }

    public void OnSkipButtonPress ()
    {
        int skinCount = PlayerPrefs.GetInt("skincount", 0);
        // Each skip spends one from the count, and at 0 the button does nothing.
        if (skinCount > 0)
        {
            skinCount--;
            PlayerPrefs.SetInt("skincount", skinCount);
            SkipLevel();
        }
    }

    public void OnYSButtonPress()
    {
        Constant.instance.clickYS();
    }

    public void OnexitButtonPress()
    {
        Constant.instance.exit();
    }

    /// <summary>
    /// Uses the same scene choice and counters as NextLevel, but reports levelSkipped and shows no
    /// ad.
    /// </summary>
    public void SkipLevel()
    {
        SoundManager.instance.bgAudioSource.enabled = false;
        if (PlayerPrefs.GetInt("level1", 1) >= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(Random.Range(1, SceneManager.sceneCountInBuildSettings));

            PlayerPrefs.SetInt("level1", PlayerPrefs.GetInt("level1", 1) + 1);
            Constant.instance.changeState(Constant.GameState.levelSkipped);

        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            PlayerPrefs.SetInt("level1", PlayerPrefs.GetInt("level1", 1) + 1);
            Constant.instance.changeState(Constant.GameState.levelSkipped);
        }
        PlayerPrefs.SetInt("levelnumber", PlayerPrefs.GetInt("levelnumber", 1) + 1);
    }

    public int GetCurrentScene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }
 
}
