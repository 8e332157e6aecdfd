/*
 * Start-screen handlers. StartGame starts the player's countdown and swaps the menus. Quality and
 * world-build speed are applied, saved to PlayerPrefs, and reapplied from there on Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public Player player;
    public CreateNewWorld CNW;
    public GameObject StartMenu;
    public GameObject GameMenu;
    public Dropdown Quality;
    public Dropdown CreateSpeed;
    /// <summary>
    /// The time scale is reset here because Player.GameOver freezes it at 0.
    /// </summary>
    public void RestartScene(int SceneID)
    {
        SceneManager.LoadScene(SceneID);
        Time.timeScale = 1;
    }

    public void StartGame()
    {
        player.SecGo = true;
        StartMenu.SetActive(false);
        GameMenu.SetActive(true);
    }

    public void ChangeQuality()
    {
        QualitySettings.SetQualityLevel(Quality.value, false);
        PlayerPrefs.SetInt("Quality", Quality.value);
    }

    /// <summary>
    /// The dropdown index becomes an index into CreateNewWorld's three-entry delay table, so only
    /// 0–2 are valid.
    /// </summary>
    public void ChangeCreateSpeed()
    {
        CNW.CurrentSpeed = CreateSpeed.value;
        PlayerPrefs.SetInt("CreateSpeed", CreateSpeed.value);
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("Quality"))
        {
            Quality.value = PlayerPrefs.GetInt("Quality");
            QualitySettings.SetQualityLevel(Quality.value, false);
        }
        if (PlayerPrefs.HasKey("CreateSpeed"))
        {
            CreateSpeed.value = PlayerPrefs.GetInt("CreateSpeed");
            CNW.CurrentSpeed = CreateSpeed.value;
        }
    }
}
