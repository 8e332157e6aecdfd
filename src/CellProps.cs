/*
 * Decorates one world cell with props. Spawning treats the children of the cell's first child as
 * spawn points and puts exactly one tree, bush or grass prefab on each, with a random yaw. While
 * the shared propsManager's IsFirst flag is set, it uses prop set 0 with a 61/19/20 split.
 * Afterwards it uses the set indexed by CNW.WorldType with a 66/19/15 split. Each cell spawned
 * while the flag is set starts FirstChange, which clears the flag one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CellProps : MonoBehaviour
{
    public propsManager PM;
    public CreateNewWorld CNW;
    /// <summary>
    /// CreateNewWorld sets this just before calling Spawning; when it is false, Spawning places
    /// nothing.
    /// </summary>
    public bool IsGameObj;
    private Transform SpawnParent;
    private Transform[] Spawns;

    private void Start()
    {
    }

    public void Spawning()
    {
        if (IsGameObj && PM.IsFirst)
        {
            // The coroutine waits before clearing the flag, so the second block below is skipped
            // for this cell, and cells created within that second also take this branch.
            StartCoroutine(FirstChange());
            SpawnParent = transform.GetChild(0).GetComponent<Transform>();
            Spawns = new Transform[SpawnParent.childCount];
            for (int i = 0; i < Spawns.Length; i++)
            {
                Spawns[i] = SpawnParent.GetChild(i);

                // The integer Random.Range excludes 100, so the roll is 0–99: 0–60 gives a tree
                // (61 values), 61–79 a bush (19) and 80–99 grass (20).
                int PropChance = Random.Range(0, 100);
                if (PropChance <= 60)
                {
                    int rand = Random.Range(0, PM.props[0].Trees.Length);
                    GameObject tmp = Instantiate(PM.props[0].Trees[rand], Spawns[i].position, Quaternion.identity);
                    // Rotates only about the vertical axis, by 0–179 degrees, so props stay
                    // upright.
                    int angle = Random.Range(0, 180);
                    Quaternion q = new Quaternion();
                    q.eulerAngles = new Vector3(0f, angle, 0f);
                    tmp.transform.rotation = q;
                    // Parenting to the spawn point ties the prop's lifetime to the cell.
                    tmp.transform.parent = Spawns[i];
                }
                if (PropChance > 60 && PropChance < 80)
                {
                    int rand = Random.Range(0, PM.props[0].bushs.Length);
                    GameObject tmp = Instantiate(PM.props[0].bushs[rand], Spawns[i].position, Quaternion.identity);
                    int angle = Random.Range(0, 180);
                    Quaternion q = new Quaternion();
                    q.eulerAngles = new Vector3(0f, angle, 0f);
                    tmp.transform.rotation = q;
                    tmp.transform.parent = Spawns[i];
                }
                if (PropChance > 79)
                {
                    int rand = Random.Range(0, PM.props[0].grass.Length);
                    GameObject tmp = Instantiate(PM.props[0].grass[rand], Spawns[i].position, Quaternion.identity);
                    int angle = Random.Range(0, 180);
                    Quaternion q = new Quaternion();
                    q.eulerAngles = new Vector3(0f, angle, 0f);
                    tmp.transform.rotation = q;
                    tmp.transform.parent = Spawns[i];
                }
            }
        }

        if (IsGameObj && !PM.IsFirst)
        {
            SpawnParent = transform.GetChild(0).GetComponent<Transform>();
            Spawns = new Transform[SpawnParent.childCount];
            for (int i = 0; i < Spawns.Length; i++)
            {
                Spawns[i] = SpawnParent.GetChild(i);

                // In this branch 0–65 gives a tree (66 values), 66–84 a bush (19) and 85–99 grass
                // (15).
                int PropChance = Random.Range(0, 100);
                if (PropChance <= 65)
                {
                    // CNW.WorldType must be a valid index into PM.props here.
                    int rand = Random.Range(0, PM.props[CNW.WorldType].Trees.Length);
                    GameObject tmp = Instantiate(PM.props[CNW.WorldType].Trees[rand], Spawns[i].position, Quaternion.identity);
                    int angle = Random.Range(0, 180);
                    Quaternion q = new Quaternion();
                    q.eulerAngles = new Vector3(0f, angle, 0f);
                    tmp.transform.rotation = q;
                    tmp.transform.parent = Spawns[i];
                }
                if (PropChance >= 66 && PropChance < 85)
                {
                    int rand = Random.Range(0, PM.props[CNW.WorldType].bushs.Length);
                    GameObject tmp = Instantiate(PM.props[CNW.WorldType].bushs[rand], Spawns[i].position, Quaternion.identity);
                    int angle = Random.Range(0, 180);
                    Quaternion q = new Quaternion();
                    q.eulerAngles = new Vector3(0f, angle, 0f);
                    tmp.transform.rotation = q;
                    tmp.transform.parent = Spawns[i];
                }
                if (PropChance > 84)
                {
                    int rand = Random.Range(0, PM.props[CNW.WorldType].grass.Length);
                    GameObject tmp = Instantiate(PM.props[CNW.WorldType].grass[rand], Spawns[i].position, Quaternion.identity);
                    int angle = Random.Range(0, 180);
                    Quaternion q = new Quaternion();
                    q.eulerAngles = new Vector3(0f, angle, 0f);
                    tmp.transform.rotation = q;
                    tmp.transform.parent = Spawns[i];
                }
            }
        }
    }

    /// <summary>
    /// Clears the shared flag after one second, so later cells switch to the world-type prop set.
    /// </summary>
    IEnumerator FirstChange()
    {
        yield return new WaitForSeconds(1f);
        PM.IsFirst = false;
    }
}
