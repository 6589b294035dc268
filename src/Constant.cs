/*
 * Keeps the game's state and the exit panel on one instance that persists across scene loads. The
 * state can be set by enum or by its int position (2 gives playing); exit shows the panel.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
    public static Constant instance;
    public GameObject exitPanel;

    public GameState state;

    private void Awake()
    {
        // The first instance persists across scenes, as SoundManager's does.
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
            DestroyImmediate(this);
    }

    public void changeState(GameState newState)
    {
        state = newState;
    }

    public void changeState(int newState)
    {
        changeState((GameState)newState);
    }

    public void exit()
    {
        exitPanel.SetActive(true);
    }

    public void clickYS()
    {
        Application.Quit();
    }

    public enum GameState
    {
        levelSkipped,
        levelLoaded,
        playing,
        levelComplete
    }
}
