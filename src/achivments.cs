/*
 * Tracks achievement progress against the best score read from PlayerPrefs and the success count
 * set from the save, showing it on each achievement's text and slider. Start reads the score, then
 * a one-second coroutine advances stages and refreshes the UI; the wait lets Save.LoadSave, which
 * runs after 0.2 seconds, assign Succses first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class achivments : MonoBehaviour
{
    public achivment[] ach;

    public int Succses;
    public int Record;
    private void Start()
    {
        if (PlayerPrefs.HasKey("Score"))
        {
            // Without the key, Record keeps its serialized value.
            Record = PlayerPrefs.GetInt("Score");
        }
        StartCoroutine(WaitLoad());
    }
    private void CheckAchivments()
    {
        for (int i = 0; i < ach.Length; i++)
        {
            // Record thresholds win when present; success thresholds are used only otherwise.
            if (ach[i].needRecord.Length != 0)
            {
                for (int x = 0; x < ach[i].needRecord.Length; x++)
                {
                    // Correct counts thresholds reached, capped at the last index so
                    // needRecord[Correct] stays in range. Example: thresholds {10, 50, 100},
                    // Record 60, Correct starting at 0: the first two pass, Correct becomes 2 and
                    // 100 is shown as the next goal.
                    if (Record >= ach[i].needRecord[x] && ach[i].Correct < ach[i].needRecord.Length - 1)
                    {
                        ach[i].Correct++;
                    }
                }
            }
            else if (ach[i].needSucces.Length != 0)
            {
                for (int y = 0; y < ach[i].needSucces.Length; y++)
                {
                    if (Succses >= ach[i].needSucces[y] && ach[i].Correct < ach[i].needSucces.Length - 1)
                    {
                        ach[i].Correct++;
                    }
                }
            }
        }
        UIachivments();
    }

    private void UIachivments()
    {
		for (int i = 0; i < ach.Length; i++)
		{
			if (ach[i].needRecord.Length != 0)
			{
				ach[i].NeedText.text = "NEED:" + ach[i].needRecord[ach[i].Correct] + "/" + Record + " RECORD";
                // The slider spans up to the current stage's goal and fills with the current
                // record.
                ach[i].CompleteSlider.maxValue = ach[i].needRecord[ach[i].Correct];
                ach[i].CompleteSlider.value = Record;
			}
			else if(ach[i].needSucces.Length != 0)
            {
                ach[i].NeedText.text = "NEED:" + ach[i].needSucces[ach[i].Correct] + "/" + Succses + " SUCCES";
                ach[i].CompleteSlider.maxValue = ach[i].needSucces[ach[i].Correct];
                ach[i].CompleteSlider.value = Succses;
            }
		}
    }

    IEnumerator WaitLoad()
    {
        yield return new WaitForSeconds(1);
        CheckAchivments();

        for (int i = 0; i < ach.Length; i++)
        {
            if (ach[i].Another)
            {
                ach[i].another();
            }

        }

    }
}
