/*
 * Builds and retires big terrain chunks made of cells. On Start, an instance with IsGameObj set
 * finds the settings instance tagged "CreateWorldSettings" and caches its children. If it is the
 * first world, it also fills its cells from set 0 at the saved speed. Update watches the static
 * GameManager.WinCount: at 5 the chunk spawns its successor and later destroys itself, at 7 it
 * plays the wall animation, and at 9 it resets the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateNewWorld : MonoBehaviour
{
    /// <summary>
    /// Delay between cells of the first world, indexed by CurrentSpeed (0–2); for example, index 1
    /// waits 0.005 s per cell.
    /// </summary>
    private float[] CreateSpeed = new float[3];

    [Header("settings")]
    public WorldType[] WorldTypes;

    public CreateNewWorld CNW;
    public bool IsGameObj;
    public bool IsFirstWorld;
    public int WorldType;
    public int WinCount1;
    public int CurrentSpeed;
    public bool Delete;
    float TimeToDelete;
    public Light Sun;
    public bool IsSunDisabled;

    [Header("Spawns")]
    private Transform BigSpawn;

    private Transform CellSpawnsParent;
    private Transform[] CellSpawns;

    [Header("Animations")]
    private Animation BigWallAnim;

    private void Start()
    {
        if (IsGameObj)
        {
            CreateSpeed[0] = 0.05f;
            CreateSpeed[1] = 0.005f;
            CreateSpeed[2] = 0.001f;
            if (PlayerPrefs.HasKey("CreateSpeed"))
            {
                CurrentSpeed = PlayerPrefs.GetInt("CreateSpeed");
            }
            CNW = GameObject.FindGameObjectWithTag("CreateWorldSettings").GetComponent<CreateNewWorld>();

            // The code expects this child order: 0 marks where the next chunk appears, 1 holds the
            // cell spawn points, 2 receives the spawned cells and 4 carries the wall animation.
            BigSpawn = transform.GetChild(0).GetComponent<Transform>();
            BigWallAnim = transform.GetChild(4).GetComponent<Animation>();

            CellSpawnsParent = transform.GetChild(1).GetComponent<Transform>();
            CellSpawns = new Transform[CellSpawnsParent.childCount];

            for (int i = 0; i < CellSpawnsParent.childCount; i++)
            {
                CellSpawns[i] = CellSpawnsParent.GetChild(i).GetComponent<Transform>();
            }
            if (IsFirstWorld)
            {
                StartCoroutine(CreateMyWorld());
            }
        }
    }

    public void SunDisable()
    {
        Sun.intensity = 0;
        IsSunDisabled = true;
    }

    /// <summary>
    /// WinCount is static and shared by every chunk. The first chunk to see 5 or 7 in a frame moves
    /// the count past that value, so the other chunks no longer match it.
    /// </summary>
    void Update()
    {
        if (GameManager.WinCount == 5)
        {
            if (IsGameObj && !Delete)
            {
                StartCoroutine(CreateWorldWait());
                // Moving the count to 6 makes only one chunk spawn a successor; Delete starts the
                // six-second self-destruct below.
                GameManager.WinCount++;
                Delete = true;
            }
        }

        if (GameManager.WinCount == 7)
        {
            if (IsGameObj)
            {
                BigWallAnim.Play();
                // World type 3 turns the sun off once, with the flag kept on the settings
                // instance.
                if (CNW.WorldType == 3 && !CNW.IsSunDisabled)
                {
                    CNW.SunDisable();
                }
                GameManager.WinCount++;
            }
        }

        if (GameManager.WinCount == 9)
        {
            if (IsGameObj)
            {
                GameManager.WinCount = 0;
            }
        }

        if (Delete)
        {
            if (IsGameObj)
            {
                // Summing deltaTime counts seconds, so the chunk is destroyed about six seconds
                // after it spawns its successor.
                TimeToDelete += 1 * Time.deltaTime;
                if (TimeToDelete > 6)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    IEnumerator CreateMyWorld()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < CellSpawns.Length; i++)
        {
            int rand = Random.Range(0, CNW.WorldTypes[0].Cells.Length);
            GameObject tmp = Instantiate(CNW.WorldTypes[0].Cells[rand], CellSpawns[i].position, Quaternion.identity);
            tmp.transform.parent = gameObject.transform.GetChild(2);
            CellProps CP = tmp.GetComponent<CellProps>();
            CP.IsGameObj = true;
            CP.Spawning();
            yield return new WaitForSeconds(CreateSpeed[CurrentSpeed]);
        }
    }

    /// <summary>
    /// The world type is copied first, so the new chunk and all of its cells come from one type
    /// even if the setting changes during the loop.
    /// </summary>
    IEnumerator CreateWorldWait()
    {
        WorldType = CNW.WorldType;
        GameObject tmp = Instantiate(CNW.WorldTypes[WorldType].BigCell, BigSpawn.position, Quaternion.identity);
        tmp.transform.parent = gameObject.transform.parent;
        CreateNewWorld CNWN = tmp.GetComponent<CreateNewWorld>();
        CNWN.IsGameObj = true;
        // This wait lets the new chunk's Start fill CellSpawns before the loop below reads it.
        yield return new WaitForSeconds(1);
        for (int i = 0; i < CNWN.CellSpawns.Length; i++)
        {
            int rand = Random.Range(0, CNW.WorldTypes[WorldType].Cells.Length);
            GameObject tmp1 = Instantiate(CNW.WorldTypes[WorldType].Cells[rand], CNWN.CellSpawns[i].position, Quaternion.identity);
            tmp1.transform.parent = CNWN.gameObject.transform.GetChild(2);
            CellProps CP = tmp1.GetComponent<CellProps>();
            CP.IsGameObj = true;
            CP.Spawning();
            yield return new WaitForSeconds(0.07f);
        }
    }
}
