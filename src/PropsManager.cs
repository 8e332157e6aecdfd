/*
 * Holds tree, bush and grass prefab lists per world type, plus the IsFirst flag that CellProps
 * clears.
 */
using UnityEngine;
[System.Serializable]
public class Props
{
    public GameObject[] Trees;
    public GameObject[] bushs;
    public GameObject[] grass;
}

public class propsManager : MonoBehaviour
{
    public Props[] props;
    public bool IsFirst = true;
}
