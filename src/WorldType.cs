/*
 * Serializable pairing of one big cell object with its cell objects.
 */
using UnityEngine;

[System.Serializable]
public class WorldType {
    public GameObject BigCell;
    public GameObject[] Cells;
}
