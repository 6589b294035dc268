/*
 * After a 2 s delay, loads the saved level. It also offers a button that opens the privacy policy
 * page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    void Start()
    {
        Invoke("NextScene", 2f );
       
    }
    private void NextScene()
    {
        // Uses > where LevelManager uses >=. With 6 scenes, a level1 of 5 loads scene 5 directly,
        // and only 6 or more goes random.
        if (PlayerPrefs.GetInt("level1", 1) > SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(Random.Range(1, SceneManager.sceneCountInBuildSettings));
            Constant.instance.changeState(Constant.GameState.levelLoaded);
        }
        else
        {
            SceneManager.LoadScene(PlayerPrefs.GetInt("level1", 1));
            Constant.instance.changeState(Constant.GameState.levelLoaded);
        }
       
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://privacy.example/privacy-policy.html");
    }
}
