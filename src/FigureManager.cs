/*
 * Holds two inspector-assigned arrays of figure objects, with no behavior.
 */
using UnityEngine;

public class FigureManager : MonoBehaviour
{
    public GameObject[] Figures;
    public GameObject[] GameFigures;
}
