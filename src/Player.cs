/*
 * Runs the core loop. SelectSpawn readies a wall with two distinct figures and spawns the player's
 * figure as a copy of one of them. A matching left or right choice goes through GoNext: the wall
 * collapses, a new step spawns ahead, the camera glides forward and the countdown restarts. A
 * wrong choice or an expired countdown calls GameOver, which freezes time, awards money and saves.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Player : MonoBehaviour
{
    [Header("Booster")]
    int BonusCounter = 0;

    [SerializeField] private int scoreX = 1;
    public int ScoreX { get { return scoreX; } set { scoreX = value; } }

    /// <summary>
    /// -1 means no boost has been chosen yet for the current ten-pass cycle.
    /// </summary>
    int RandBoost = -1;
    [HideInInspector]
    public float maxSec = 2;

    #region Private Variables
    public float SecToDead = 5.0f;

    public int lvl = 1;
    bool IsFirst = true;
    #endregion Private Variables

    #region attachement

    [Header("Scripts")]
    public Save save;
    public GameManager GM;
    public wallScript WS;
    public FigureManager FM;
    public GameUI GameUI;
    public shop Shop;
    public achivments ach;
    public SoundMaster Sounds;

    [Header("Parents")]
    public Transform WallParent;

    public Transform FigureParent;

    [Header("MainFigure")]
    public int NowFigure;

    private GameObject Figure;
    private Transform FigureSpawn;
    private Animator ThisFigureAnim;

    public Material[] FigureMat;
    public int nowSelectMat;

    [Header("Camera")]
    public GameObject Camera;

    bool CameraGO;

    Vector3 ThisPos;

    #endregion attachement

    [SerializeField]
    float TimePlus = 0.00f;

    bool boostTime;
    bool boostScore;
    float BoostTimeCount;

    [Header("GameSettings")]
    public bool Test = false;

    public bool SecGo;
    public int maxScore;

    public GameObject GameOverPanel;
    public GameObject GameMenu;

    private void Start()
    {
        StartCoroutine(SelectSpawn());
        GameUI.StartGUI();
    }

    public void FigureMatChange()
    {
        Figure.GetComponent<MeshRenderer>().material = FigureMat[nowSelectMat];
    }

    void SpawnFigure()
    {
        FigureSpawn = WS.MainFigurespawn;
        // The roll is 0 or 1 and picks which of the wall's two figures the player must match.
        NowFigure = UnityEngine.Random.Range(0, 2);
        if (NowFigure == 1)
        {
            NowFigure = WS.Figure1;
        }
        else if (NowFigure == 0)
        {
            NowFigure = WS.Figure2;
        }

        Figure = Instantiate(FM.GameFigures[NowFigure], FigureSpawn.position, Quaternion.identity);
        Figure.GetComponent<MeshRenderer>().material = FigureMat[nowSelectMat];
        Quaternion q = new Quaternion();

        q.eulerAngles = new Vector3(-90, 0f, 90);
        Figure.transform.rotation = q;

        Figure.transform.parent = FigureSpawn;
        ThisFigureAnim = Figure.GetComponent<Animator>();
    }

    public void ChoiseLeft()
    {
        if (!CameraGO)
        {
            ThisFigureAnim.SetBool("GoLeft", true);
            // Going left is correct when the figure equals the wall's first one; the two wall
            // figures are always distinct, so exactly one side matches.
            if (WS.Figure1 == NowFigure)
            {
                GoNext();
            }
            else
            {
                GameOver();
            }
        }
    }

    public void ChoiseRight()
    {
        if (!CameraGO)
        {
            ThisFigureAnim.SetBool("GoRight", true);
            if (WS.Figure2 == NowFigure)
            {
                GoNext();
            }
            else
            {
                GameOver();
            }
        }
    }

    void BoostEffect(int rand)
    {
        if (rand == 0)
        {
            boostTime = true;
            TimePlus = 0.25f;
        }
        if (rand == 1)
        {
            boostScore = true;
            ScoreX = 2;
        }
        BoostTimeCount = 10f;
        GameUI.ActiveBoost();
        Sounds.BonusUp();
        RandBoost = -1;
    }

    private void GameOver()
    {
        Sounds.GameOver();
        Time.timeScale = 0;
        bool IsBestScore = false;
        GameOverPanel.SetActive(true);
        if (lvl > maxScore)
        {
            maxScore = lvl;
            IsBestScore = true;
        }
        PlayerPrefs.SetInt("Score", maxScore);
        // This is integer division: lvl 10 gives 3, and lvl 2 gives 0.
        float Money = lvl / 3;
        Shop.money += Money;
        GameUI.DrawGameOver(IsBestScore, Money);
        Shop.MoneyUpdate();
        save.Saveing();
        // Resets the shared count that drives chunk spawning in CreateNewWorld.
        GameManager.WinCount = 0;
    }

    void GoNext()
    {
        StartCoroutine(PlaySound());
        BonusCounter++;
        WS.GetComponent<MeshRenderer>().enabled = false;
        ach.Succses += 1;
        WS.NonKinematic();
        ThisPos = Camera.transform.position;
        CameraGO = true;
        SecGo = false;
        if (RandBoost == -1)
        {
            RandBoost = UnityEngine.Random.Range(0, WS.Boosts.Length);
            WS.SpawnNewStep(BonusCounter, RandBoost);
        }
        else
        {
            WS.SpawnNewStep(BonusCounter, RandBoost);
            // At 10, the pickup on the current wall, placed when the counter was 9, animates and
            // its effect starts; BoostEffect then clears RandBoost so the next pass picks a new
            // one.
            if (BonusCounter == 10)
            {
                BonusCounter = 0;
                WS.ActiveBoost();
                BoostEffect(RandBoost);
            }
        }
        lvl += ScoreX;
        maxSec += TimePlus;
        // With no boost, the limit goes 2 → 1.75 → … → 0.5 and then stays at 0.5. With TimePlus
        // 0.25, each pass nets +0.25 (0.5 → 0.75 → 1.0).
        if (maxSec > 0.5f)
        {
            maxSec = maxSec - 0.25f + TimePlus;
        }
        GameUI.NextGui();
        GameManager.WinCount++;
        StartCoroutine(SelectSpawn());
    }

    void FixedUpdate()
    {
        if (SecGo)
        {
            if (!Test)
            {
                // In FixedUpdate, deltaTime is the fixed step, so this counts game seconds.
                SecToDead -= 1 * Time.deltaTime;
                GameUI.SecGui();
                if (SecToDead <= 0)
                {
                    GameOver();
                }
            }
        }
        if (CameraGO)
        {
            // The camera moves at most 0.7 units per physics step; MoveTowards returns the exact
            // target on arrival, so the equality check below can succeed.
            Camera.transform.position = Vector3.MoveTowards(Camera.transform.position,
                new Vector3(0, 16, ThisPos.z + 50), 0.7f);
            if (Camera.transform.position == new Vector3(0, 16, ThisPos.z + 50))
            {
                CameraGO = false;
                SecGo = true;
                SecToDead = maxSec + TimePlus;
            }
        }
        // Both boosts count down the same BoostTimeCount, which BoostEffect sets to 10.
        if (boostScore)
        {
            BoostTimeCount -= 1 * Time.deltaTime;
            GameUI.BoostText(BoostTimeCount, 1);
            if (BoostTimeCount <= 0)
            {
                boostScore = false;
                ScoreX = 1;
                GameUI.DisableBoost();
            }
        }
        if (boostTime)
        {
            BoostTimeCount -= 1 * Time.deltaTime;
            GameUI.BoostText(BoostTimeCount, 0);
            if (BoostTimeCount <= 0)
            {
                boostTime = false;
                TimePlus = 0;
                GameUI.DisableBoost();
            }
        }
    }

    void SelectWall()
    {
        WS = WallParent.GetChild(1).GetChild(0).GetChild(1).GetComponent<wallScript>();
        WS.IsGameObj = true;
        WS.SpawnFigure();
    }

    /// <summary>
    /// SelectWall sets WS.Figure1 and Figure2, which SpawnFigure reads, so this order is required;
    /// the first call uses shorter waits than later ones.
    /// </summary>
    IEnumerator SelectSpawn()
    {
        if (IsFirst)
        {
            yield return new WaitForSeconds(0.1f);
            SelectWall();
            yield return new WaitForSeconds(0.4f);
            SpawnFigure();
            IsFirst = false;
        }
        else
        {
            yield return new WaitForSeconds(0.8f);
            SelectWall();
            yield return new WaitForSeconds(0.1f);
            SpawnFigure();
        }
    }
    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.1f);
        Sounds.WallDistruct();
    }
}
