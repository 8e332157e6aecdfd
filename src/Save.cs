using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Save : MonoBehaviour
{
    public Player player;
    public shop shop;
    public achivments ach;
    public GameUI gameUI;

    /// <summary>
    /// Stays false for the first two seconds so a pause or quit before the load finishes cannot
    /// overwrite the file with default values.
    /// </summary>
    bool WaitToSave = false;

    void Start()
    {
        StartCoroutine(WaitToLoad());
        StartCoroutine(WAITTOSAVE());
    }

    public void LoadSave()
    {
        // LoadData returns null when no file exists yet; then there is nothing to restore.
        SaveData save = SaveSystem.LoadData();
        if (save == null)
        {
            return;
        }
        //Магазин
        shop.money = save.money;
        shop.MoneyUpdate();
        
        // Copies no further than the shorter array; a save from before the shop grew leaves the
        // newer entries as they are.
        for (int i = 0; i != shop.WorldTypesBuy.Length && i != save.WorldTypesBuy.Length; i++)
        {
            shop.WorldTypesBuy[i] = save.WorldTypesBuy[i];
        }
        shop.NowSelected = save.NowSkin;

        for (int i = 0; i != shop.FigureTextureBuy.Length && i != save.FigureTexture.Length; i++)
        {
            shop.FigureTextureBuy[i] = save.FigureTexture[i];
        }
        shop.NowSelectedFigure = save.NowTexture;

        shop.LoadShop();

        //Ачивки
        ach.Succses = save.Succeses;

        //Player
        player.maxScore = save.MaxScore;

        // Called last so the UI starts from the restored state.
        gameUI.StartGUI();
    }

    public void Saveing()
    {
        SaveSystem.SaveGame(shop, ach, player);
    }

    private void OnApplicationPause(bool pause)
    {
        if (WaitToSave == true)
        {
            Saveing();
        }
    }
    private void OnApplicationQuit()
    {
        if (WaitToSave == true)
        {
            Saveing();
        }
    }


    IEnumerator WaitToLoad()
    {
        yield return new WaitForSeconds(0.2f);
        LoadSave();
    }

    IEnumerator WAITTOSAVE()
    {
        yield return new WaitForSeconds(2);
        WaitToSave = true;
    }
}
