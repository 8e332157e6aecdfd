/*
 * Writes the HUD and game-over texts from Player's fields. Player calls NextGui after each pass,
 * SecGui on every physics step while the countdown runs, and the boost methods while a boost is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    [Header("GameOver")]
    public Player player;

    public Text BestScoreText;
    public Text ScoreText;
    public GameObject IsBestScore;
    [Header("Game")]
    public Text SecText;

    public Text LvlText;
    public Text MaxScoreText;
    public Text MoneyText;
    [Header("Boost")]
    public GameObject BoostEff;

    public Text BoostTextTime;

    /// <summary>
    /// Player computes money by integer division of lvl, so the "0" format shows a whole number.
    /// </summary>
    public void DrawGameOver(bool IsbestScore, float money)
    {
        BestScoreText.text = "BEST SCORE:" + player.maxScore.ToString();
        ScoreText.text = "SCORE:" + player.lvl.ToString();
        MoneyText.text = "MONEY:+" + money.ToString("0");
        if (IsbestScore)
        {
            IsBestScore.SetActive(true);
        }
    }

    public void SecGui()
    {
        SecText.text = "SEC:" + player.SecToDead.ToString("0.0");
    }

    public void NextGui()
    {
        SecText.text = "SEC:" + player.maxSec.ToString("0.0");
        LvlText.text = "SCORE:" + player.lvl.ToString();
    }

    public void StartGUI()
    {
        // The "Score" key is written by Player.GameOver, so the best-score line appears only after
        // at least one finished game.
        if (PlayerPrefs.HasKey("Score"))
        {
            MaxScoreText.text = "MAX SCORE:" + player.maxScore.ToString();
        }
        LvlText.text = "SCORE:" + player.lvl.ToString();
    }

    /// <summary>
    /// boost 0 is the time boost and 1 the double-score boost; any other value leaves the text
    /// unchanged.
    /// </summary>
    public void BoostText(float boostTime, int boost)
    {
        if (boost == 0)
        {
            BoostTextTime.text = "+0.25SEC:" + boostTime.ToString("0.0");
        }
        if (boost == 1)
        {
            BoostTextTime.text = "X2 SCORE:" + boostTime.ToString("0.0");
        }
    }

    public void ActiveBoost()
    {
        BoostEff.SetActive(true);
    }

    public void DisableBoost()
    {
        BoostEff.SetActive(false);
    }
}
