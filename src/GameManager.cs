/*
 * Exposes one static win counter shared across the whole game.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int WinCount;
}
