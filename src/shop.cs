/*
 * Manages two purchasable catalogs, worlds and figure textures, each kept as parallel arrays of
 * bought flags, button labels and lock images sharing one index. Button handlers call a Select
 * method, which buys an unowned entry or, for an owned one, relabels the buttons and applies the
 * choice through CS. Save.LoadSave fills the arrays and selections from the save, then calls
 * LoadShop to rebuild labels and locks.
 */
using UnityEngine.UI;
using UnityEngine;

public class shop : MonoBehaviour {
    //Скины
    public ChangeSkin CS;
    public SoundMaster Music;
    public bool allbuy;
    public float money;
    public Text[] MoneyText;

    //Миры
    [Header("WorldTypes")]
    public int[] WorldTypesCost;
    public bool[] WorldTypesBuy;
    public int NowSelected;
    public Text[] ButtonText;
    public Image[] BlockImg;

    //Текстуры фигур
    [Header("FigureTexture")]
    public int FigureCost = 30;
    public bool[] FigureTextureBuy;
    public int NowSelectedFigure;
    public Text[] ButtonTextFigure;
    public Image[] BlockImgFigure;

    public void BuyWorldType(int i) //Покупаем мир
    {
        if (money >= WorldTypesCost[i])
        {
            // Spends only when the balance covers the cost; otherwise nothing changes. Example:
            // money 100, cost 40, leaves 60.
            money -= WorldTypesCost[i];
            MoneyUpdate();
            ButtonText[i].text = "SELECT";
            BlockImg[i].enabled = false;
            WorldTypesBuy[i] = true;
        }
    }

    public void MoneyUpdate()
    {
        for (int i = 0; i < MoneyText.Length; i++)
        {
            // Format "0" rounds away the decimals, so 12.6 shows as 13.
            MoneyText[i].text = "MONEY:" + money.ToString("0");
        }
    }

    public void SelectWorldType(int i) //Выбираем мир
    {
        if (WorldTypesBuy[i] == false)
        {
            // Buying does not select the world; a second call selects it.
            BuyWorldType(i);
        }
        else if (WorldTypesBuy[i] == true)
        {
            // Every owned world goes back to SELECT first so only index i ends as SELECTED;
            // WorldTypesBuy must be at least as long as ButtonText.
            for (int x = 0; x < ButtonText.Length; x++)
            {
                if (WorldTypesBuy[x] == true)
                {
                    ButtonText[x].text = "SELECT";
                }
            }

            ButtonText[i].text = "SELECTED";
            CS.ChangeSkins(i);
            Music.MusicPlay(i);
            NowSelected = i;
        }
    }

    public void BuyFigureSkin(int i) //Покупаем текстуру фигуры
    {
        // Texture 0 unlocks without spending money.
        if (i == 0)
        {
            MoneyUpdate();
            ButtonTextFigure[i].text = "SELECT";
            BlockImgFigure[i].enabled = false;
            FigureTextureBuy[i] = true;
        }
        else if (money >= FigureCost)
        {
            money -= FigureCost;
            MoneyUpdate();
            ButtonTextFigure[i].text = "SELECT";
            BlockImgFigure[i].enabled = false;
            FigureTextureBuy[i] = true;
        }
    }

    public void SelectFigureTexture(int i) //Выбираем текстуру фигуры
    {
        if (FigureTextureBuy[i] == false)
        {
            BuyFigureSkin(i);
        }
        else if (FigureTextureBuy[i] == true)
        {
            for (int x = 0; x < ButtonTextFigure.Length; x++)
            {
                if (FigureTextureBuy[x] == true)
                {
                    ButtonTextFigure[x].text = "SELECT";
                }
            }

            ButtonTextFigure[i].text = "SELECTED";
            CS.ChangeFigureTexture(i);
            CS.ChangeFigureNow();
            NowSelectedFigure = i;
        }
    }

    public void LoadShop()
    {
        int AllBool = 0;
        // Total entries across both catalogs; allbuy is set only when every one is bought, e.g. 7
        // bought of 3 worlds plus 4 textures.
        int All = WorldTypesBuy.Length + FigureTextureBuy.Length;

        for (int i = 0; i != WorldTypesBuy.Length; i++) //Открываем купленные миры и выбранный
        {
            if (WorldTypesBuy[i] == true)
            {
                ButtonText[i].text = "SELECT";
                BlockImg[i].enabled = false;
                AllBool++;
            }
            // Checked inside the loop so that, when the selected index itself just got SELECT, its
            // label returns to SELECTED; NowSelected must be a valid index, and an unbought
            // selection gets no label.
            if (WorldTypesBuy[NowSelected] == true)
            {
                ButtonText[NowSelected].text = "SELECTED";
                CS.ChangeSkins(NowSelected);
            }
        }

        for (int i = 0; i != FigureTextureBuy.Length; i++)//Открываем купленные Фигуры и выбранную
        {
            if (FigureTextureBuy[i] == true)
            {
                ButtonTextFigure[i].text = "SELECT";
                BlockImgFigure[i].enabled = false;
                AllBool++;
            }
            if (FigureTextureBuy[NowSelectedFigure] == true)
            {
                ButtonTextFigure[NowSelectedFigure].text = "SELECTED";
                CS.ChangeFigureTexture(NowSelectedFigure);
            }
        }
        
        if (AllBool == All)
        {
            allbuy = true;
        }
    }
}
