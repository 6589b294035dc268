/*
 * Runs the singleton HUD. Start finds the tagged button panel, player parent and finish line,
 * hides the end screens, and shows the saved level number next to the one after it. Update maps
 * the remaining distance onto the progress slider, and the Show methods switch to an end screen
 * and change the game state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    [HideInInspector]
    public GameObject animalButtons;
    public GameObject mainUI, tapToStartText, levelCompleteUI, levelFailedUI;
    public Slider progressSlider;

    GameObject finishLine, player;
    /// <summary>
    /// Start-to-finish distance measured in Start, so the slider moves from 0 toward 1 as the
    /// player closes in.
    /// </summary>
    float maxDist;
    [HideInInspector]
    public bool calculateDist = true;

    public TextMeshProUGUI fromLevelTxt, toLevelTxt;

    public GameObject newAnimalUnlockImage;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    void Start()
    {
        // Defaults to level 1 when no level number has been saved.
        int level = PlayerPrefs.GetInt("levelnumber", 1);
        animalButtons = GameObject.FindGameObjectWithTag("animalButtons");
        animalButtons.SetActive(false);
        levelCompleteUI.SetActive(false);
        levelFailedUI.SetActive(false);
        player = GameObject.FindGameObjectWithTag("animalsParent");
        finishLine = GameObject.FindGameObjectWithTag("finishLine");
        maxDist = Vector3.Distance(player.transform.position, finishLine.transform.position);

       
        fromLevelTxt.SetText(level.ToString());
        toLevelTxt.SetText((level + 1).ToString());
    }

    void Update()
    {
        if (player != null)
        {
            if (calculateDist)
            {
                float dist = Vector3.Distance(player.transform.position, finishLine.transform.position);

                // Example: with maxDist 100 and dist 25 the value is 0.75, and values outside the
                // slider's range are clamped by the Slider.
                progressSlider.value = 1 - (dist / maxDist);
            }
        }
    }
   
    public void StartGameUIHandle()
    {
        animalButtons.SetActive(true);
        tapToStartText.SetActive(false);

    }

    public void ShowLevelCompleteUI()
    {
        levelCompleteUI.SetActive(true);
        animalButtons.SetActive(false);
        mainUI.SetActive(false);

        Constant.instance.changeState(Constant.GameState.levelComplete);
    }

    public void ShowLevelFailedUI()
    {
        SoundManager.instance.bgAudioSource.enabled = false;
        levelFailedUI.SetActive(true);
        animalButtons.SetActive(false);
        mainUI.SetActive(false);
        Constant.instance.changeState(Constant.GameState.levelComplete);
    }
}
