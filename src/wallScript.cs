/*
 * Manages one step's wall. SpawnFigure shows two distinct random figures. SpawnNewStep clones the
 * step ahead, optionally with a boost pickup, and removes this step 1.5 s later. NonKinematic lets
 * the figures' pieces fall under physics.
 */
using System.Collections;
using UnityEngine;

public class wallScript : MonoBehaviour
{
    public FigureManager FM;
    public GameObject WallPrefab;
    [SerializeField]private GameObject[] _boosts;

    public GameObject[] Boosts
    {
        get { return _boosts; }
        set { _boosts = value; }
    }

    public bool IsGameObj;

    public int Figure1;
    public int Figure2;

    private Transform FigureSpawn1;
    private Transform FigureSpawn2;

    public Transform MainFigurespawn;

    private Transform BoostSpawn;
    private Transform NextSpawn;

    private Animator BoostAnim;

    private void Awake()
    {
        FM = FindObjectOfType<FigureManager>();

        // Expected layout: this object's children 0 and 1 are the figure spots and 3 is the boost
        // spot; the parent's child 2 is the player-figure spot and child 3 is where the next step
        // goes.
        FigureSpawn1 = transform.GetChild(0);
        FigureSpawn2 = transform.GetChild(1);
        MainFigurespawn = transform.parent.GetChild(2);
        NextSpawn = transform.parent.GetChild(3);
        BoostSpawn = transform.GetChild(3);
        // The next step is cloned from the scene object tagged "GameStep".
        WallPrefab = GameObject.FindGameObjectWithTag("GameStep");
    }

    public void SpawnFigure()
    {
        Figure1 = Random.Range(0, FM.Figures.Length);
        Figure2Check();
        GameObject Figure1Object = Instantiate(FM.Figures[Figure1], FigureSpawn1.position, Quaternion.identity);
        GameObject Figure2Object = Instantiate(FM.Figures[Figure2], FigureSpawn2.position, Quaternion.identity);
        Quaternion q = new Quaternion();
        q.eulerAngles = new Vector3(0, 90, 0);

        Figure1Object.transform.rotation = q;
        Figure2Object.transform.rotation = q;

        Figure1Object.transform.SetParent(FigureSpawn1);
        Figure2Object.transform.SetParent(FigureSpawn2);
    }

    public void BoostSpawning(int i)
    {
        GameObject tmp = Instantiate(Boosts[i], BoostSpawn.position, Quaternion.identity);
        tmp.transform.parent = BoostSpawn;
    }

    public void ActiveBoost()
    {
        BoostAnim = transform.GetChild(3).GetChild(0).GetComponent<Animator>();
        BoostAnim.enabled = true;
    }

    /// <summary>
    /// Rerolls until the value differs from Figure1, so FM.Figures needs at least two entries.
    /// </summary>
    private void Figure2Check()
    {
        Figure2 = Random.Range(0, FM.Figures.Length);
        if (Figure2 == Figure1)
        {
            Figure2Check();
        }
    }

    public void SpawnNewStep(int boosts, int rand)
    {
        GameObject NewStep = Instantiate(WallPrefab, NextSpawn.position, Quaternion.identity);
        // The new step joins this step's container, and this step moves one level up out of it.
        NewStep.transform.parent = transform.parent.parent.parent;
        transform.parent.parent.parent = transform.parent.parent.parent.parent;
        // Player passes its BonusCounter here, so the pickup lands on the wall of the tenth pass.
        if (boosts == 9)
        {
            NewStep.transform.GetChild(0).GetChild(1).GetComponent<wallScript>().BoostSpawning(rand);
        }
        StartCoroutine(Destroy());
    }

    /// <summary>
    /// After 1.5 s this step's root is destroyed, which also ends this coroutine because it runs
    /// under that root.
    /// </summary>
    IEnumerator Destroy()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.5f);
            Destroy(transform.parent.parent.gameObject);
        }
    }
    public void NonKinematic()
    {
        StartCoroutine(WaitToNonKinematic());
    }

    /// <summary>
    /// Every 0.1 s, this frees the rigidbodies of each piece under both spawned figures so the
    /// pieces fall apart.
    /// </summary>
    IEnumerator WaitToNonKinematic()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < FigureSpawn1.GetChild(0).childCount; i++)
            {
                FigureSpawn1.GetChild(0).GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            }
            for (int i = 0; i < FigureSpawn2.GetChild(0).childCount; i++)
            {
                FigureSpawn2.GetChild(0).GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }
}
