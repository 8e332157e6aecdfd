/*
 * UI handlers: the world skin index goes to CreateNewWorld.WorldType and is saved under
 * "SkinType", which Start restores. The figure material index is stored on Player and applied only
 * when ChangeFigureNow runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeSkin : MonoBehaviour
{
    public CreateNewWorld CNW;
    public Player player;
    public Dropdown Skins;

    public void ChangeSkins(int i)
    {
        CNW.WorldType = i;
        PlayerPrefs.SetInt("SkinType", i);
    }

    public void ChangeFigureTexture(int i)
    {
        player.nowSelectMat = i;
    }

    public void ChangeFigureNow()
    {
        player.FigureMatChange();
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("SkinType"))
        {
            CNW.WorldType = PlayerPrefs.GetInt("SkinType");
        }
    }
}
