/*
 * Starts the race and keeps the shared finish-order counter. StartGame sets up the UI, then starts
 * the player and every active OpponentAnimalController found at that moment.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour
{

    /// <summary>
    /// Read by AnimalsController at the finish, where only 0 wins. SetAnimalPosition raises it by
    /// one per call.
    /// </summary>
    public int animalPosition; // -----> CONTROLLING BOTH PLAYER AND OPPONENT WIN OR LOSE

    public static InGameManager instance;
    public bool gameStarted,isFirst=true;

    public State state;

    void Start()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    public void OnstartButtonPress()
    {
        // The game is started before the state change is reported.
        StartGame();
        Constant.instance.changeState(Constant.GameState.playing);
    }

    public void StartGame()
    {
        UIManager.instance.StartGameUIHandle();
        AnimalsController.instance.InitialAnimalMove();
        
        foreach(var item in FindObjectsOfType<OpponentAnimalController>())
        {
            item.InitialOpponentMove();
        }

    }

    public void SetAnimalPosition()
    {
        animalPosition++;
    }    

    public int GetAnimalPosition()
    {
        return animalPosition;
    }

    

    public enum State
    {
        LAND,
        WATER
    }
}
