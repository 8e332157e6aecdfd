/*
 * A serializable achievement entry. another() marks the buy-everything achievement complete once
 * the linked shop reports allbuy, and does nothing without a shop.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class achivment
{
    public Text NeedText;
    public Slider CompleteSlider;
    public int[] needSucces;
    public int[] needRecord;
    public bool Another;
    public shop shop;
    public int Correct;

    public void another()
    {
        if (shop != null)
        {
            if (shop.allbuy)
            {
                NeedText.text = "NEED:BUY ALL IN SHOP 1/1";
                CompleteSlider.value = 1;
            }
        }
    }
}
