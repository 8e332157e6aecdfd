/*
 * Keeps one "music"-tagged object across scene loads; any extra copy destroys itself.
 */
using UnityEngine;

public class dontDestroyOnload : MonoBehaviour
{
    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("music").Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(transform.gameObject);
    }
}
