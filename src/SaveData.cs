/*
 * Snapshot of shop purchases and selections, achievement successes and best score, turned into
 * JSON and back by SaveSystem. JsonUtility matches public fields by name, so renaming one makes
 * older save files load that field as its default.
 */
using UnityEngine;

[System.Serializable]
public class SaveData 
{
    [Header("Shop")]
    public float money;
    public bool[] WorldTypesBuy;
    public int NowSkin;
    public bool[] FigureTexture;
    public int NowTexture;

    [Header("Achivments")]
    public int Succeses;

    [Header("Player")]
    public int MaxScore;

    public SaveData (shop shop, achivments ach, Player pl)
    {
        money = shop.money;
        NowSkin = shop.NowSelected;
        // Fresh arrays copied element by element, so later purchases in the shop leave an already
        // built snapshot unchanged.
        WorldTypesBuy = new bool[shop.WorldTypesBuy.Length];
        for (int i = 0; i != shop.WorldTypesBuy.Length; i++)
        {
            WorldTypesBuy[i] = shop.WorldTypesBuy[i];
        }

        NowTexture = shop.NowSelectedFigure;
        FigureTexture = new bool[shop.FigureTextureBuy.Length];
        for (int i = 0; i != shop.FigureTextureBuy.Length; i++)
        {
            FigureTexture[i] = shop.FigureTextureBuy[i];
        }

        Succeses = ach.Succses;
        MaxScore = pl.maxScore;
    }
}
