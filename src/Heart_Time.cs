/*
 * Runs a lives system kept in PlayerPrefs. Heart counts lives, and up to five deadlines, Minute_1
 * to Minute_5, are stored as minutes since midnight of StartDay and each give back one life once
 * passed. CreateHeartTime schedules the deadlines 20 minutes apart from now, and Update pays out
 * passed ones, shows a countdown to the next and clears everything once lives reach 5. Start
 * refills to 5 when the day of the month has changed. The Heart field mirrors the stored count,
 * and Update re-reads it only while it is below 5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class Heart_Time : MonoBehaviour
{
    public int Heart;

    float SecondsCounter;
    int StartTime;
    int StartDay;
    int MinutesRemaining;
    int TimeSet;

    int Minute_1, Minute_2, Minute_3;
    int Minute_4, Minute_5;

    int HourToMinute;
    int Present;
    int PresentDay;

    int FirstGame;

    [SerializeField] Text Time_Number;
    [SerializeField] Text Heart_Number;

    void Start()
    {
        // Clamps a negative stored count to 0 before it is read; a missing key reads as 1 on the
        // next line but as 0 everywhere else.
        if (PlayerPrefs.GetInt("Heart") < 0)
        {
            PlayerPrefs.SetInt("Heart", 0);
        }

        Heart = PlayerPrefs.GetInt("Heart", 1);
        // StartTime, StartDay, TimeSet and the five Minute_ fields are loaded once and afterwards
        // only logged; the scheduling logic reads PlayerPrefs each time.
        StartTime = PlayerPrefs.GetInt("StartTime", 0);
        StartDay = PlayerPrefs.GetInt("StartDay", 0);
        MinutesRemaining = PlayerPrefs.GetInt("MinutesRemaining", 0);
        TimeSet = PlayerPrefs.GetInt("TimeSet", 0);
        Minute_1 = PlayerPrefs.GetInt("Minute_1", 0);
        Minute_2 = PlayerPrefs.GetInt("Minute_2", 0);
        Minute_3 = PlayerPrefs.GetInt("Minute_3", 0);
        Minute_4 = PlayerPrefs.GetInt("Minute_4", 0);
        Minute_5 = PlayerPrefs.GetInt("Minute_5", 0);

        FirstGame = PlayerPrefs.GetInt("FirstGame", 0);
        
        if (PlayerPrefs.GetInt("FirstGame") == 0)
        {
            PlayerPrefs.SetInt("FirstGame", 1);
        }

        PresentDay = System.DateTime.Now.Day;

        // A day-of-month other than the saved StartDay refills to 5 and clears every deadline.
        if (Heart < 5 && PresentDay != PlayerPrefs.GetInt("StartDay"))
        {
            // Only PlayerPrefs is refilled here, and the Heart field keeps its old value until
            // Update re-reads it in the first frame. StartDay is stored as 0 whenever no schedule
            // is running, so a launch with fewer than 5 lives and no pending schedule also refills
            // here.
            PlayerPrefs.SetInt("Heart", 5);
            PlayerPrefs.SetInt("TimeSet", 0);
            PlayerPrefs.SetInt("Minute_1", 0);
            PlayerPrefs.SetInt("Minute_2", 0);
            PlayerPrefs.SetInt("Minute_3", 0);
            PlayerPrefs.SetInt("Minute_4", 0);
            PlayerPrefs.SetInt("Minute_5", 0);
            PlayerPrefs.SetInt("StartDay", 0);
        }


    }


    void Update()
    {
        Heart_Number.text = PlayerPrefs.GetInt("Heart").ToString();
        if (Heart < 5)
        {
            // Once every deadline is cleared, TimeSet drops back to 0.
            if (PlayerPrefs.GetInt("Minute_1") == 0 && PlayerPrefs.GetInt("Minute_2") == 0 && PlayerPrefs.GetInt("Minute_3") == 0 && PlayerPrefs.GetInt("Minute_4") == 0 && PlayerPrefs.GetInt("Minute_5") == 0)
            {
                PlayerPrefs.SetInt("TimeSet", 0);
            }

            // Minute of the day, 0..1439, plus 1440 once the day differs from StartDay, so deadlines
            // set late on StartDay past 1439 still fall due. For example, 14:35 gives 875.
            Present = System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute + (System.DateTime.Now.Day != PlayerPrefs.GetInt("StartDay") ? 1440 : 0);

            // Each passed deadline adds one life and is zeroed so it pays only once, and zero
            // marks an empty slot. Several deadlines can pay in the same frame after a long
            // absence.
            if (Present > PlayerPrefs.GetInt("Minute_1") && PlayerPrefs.GetInt("Minute_1") != 0)
            {
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 1);
                PlayerPrefs.SetInt("Minute_1", 0);
            }


            if (Present > PlayerPrefs.GetInt("Minute_2") && PlayerPrefs.GetInt("Minute_2") != 0)
            {
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 1);
                PlayerPrefs.SetInt("Minute_2", 0);
            }

            if (Present > PlayerPrefs.GetInt("Minute_3") && PlayerPrefs.GetInt("Minute_3") != 0)
            {
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 1);
                PlayerPrefs.SetInt("Minute_3", 0);
            }

            if (Present > PlayerPrefs.GetInt("Minute_4") && PlayerPrefs.GetInt("Minute_4") != 0)
            {
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 1);
                PlayerPrefs.SetInt("Minute_4", 0);
            }

            if (Present > PlayerPrefs.GetInt("Minute_5") && PlayerPrefs.GetInt("Minute_5") != 0)
            {
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 1);
                PlayerPrefs.SetInt("Minute_5", 0);
            }

            // Deadlines are set in ascending order, so the first one not yet passed is the
            // nearest; if none remains, MinutesRemaining keeps its previous value.
            Heart = PlayerPrefs.GetInt("Heart");
            if (Present <= PlayerPrefs.GetInt("Minute_1"))
            {
                MinutesRemaining = PlayerPrefs.GetInt("Minute_1") - Present;
            }
            else if (Present <= PlayerPrefs.GetInt("Minute_2"))
            {
                MinutesRemaining = PlayerPrefs.GetInt("Minute_2") - Present;
            }
            else if (Present <= PlayerPrefs.GetInt("Minute_3"))
            {
                MinutesRemaining = PlayerPrefs.GetInt("Minute_3") - Present;
            }
            else if (Present <= PlayerPrefs.GetInt("Minute_4"))
            {
                MinutesRemaining = PlayerPrefs.GetInt("Minute_4") - Present;
            }
            else if (Present <= PlayerPrefs.GetInt("Minute_5"))
            {
                MinutesRemaining = PlayerPrefs.GetInt("Minute_5") - Present;
            }



            // Gives the seconds left in the current minute: second 15 gives 45, and second 0 would
            // give 60, so it is capped at 59.
            SecondsCounter = System.Math.Abs((System.DateTime.Now.Second) - 60);

            if (SecondsCounter == 60f)
            {
                SecondsCounter = 59;
            }

            // Pads each part to two digits: 7 minutes and 5 seconds shows 07:05, and 12 and 40
            // shows 12:40.
            if (MinutesRemaining < 10)
            {
                if (SecondsCounter < 10)
                {
                    Time_Number.text = "0" + MinutesRemaining.ToString("0") + ":" + "0" + SecondsCounter.ToString("0");
                }
                else
                {
                    Time_Number.text = "0" + MinutesRemaining.ToString("0") + ":" + SecondsCounter.ToString("0");
                }
            }
            else
            {
                if (SecondsCounter < 10)
                {
                    Time_Number.text = MinutesRemaining.ToString("0") + ":" + "0" + SecondsCounter.ToString("0");
                }
                else
                {
                    Time_Number.text = MinutesRemaining.ToString("0") + ":" + SecondsCounter.ToString("0");
                }
            }


        }
        // At 5 or more lives, including counts above 5 from purchases, the countdown text is
        // replaced and every deadline and StartDay are cleared each frame, so no pending refill
        // can push the count higher.
        if (Heart >= 5)
        {
            Time_Number.text = "ﻞﻣﺎﮐ";
            Heart_Number.text = PlayerPrefs.GetInt("Heart").ToString();
            PlayerPrefs.SetInt("TimeSet", 0);
            PlayerPrefs.SetInt("StartDay", 0);
            PlayerPrefs.SetInt("Minute_1", 0);
            PlayerPrefs.SetInt("Minute_2", 0);
            PlayerPrefs.SetInt("Minute_3", 0);
            PlayerPrefs.SetInt("Minute_4", 0);
            PlayerPrefs.SetInt("Minute_5", 0);
        }


        // The logged fields other than Present, Heart and MinutesRemaining keep the values read in
        // Start.
        Debug.Log("StartTime : " + StartTime.ToString());
        Debug.Log("MinutesRemaining : " + MinutesRemaining.ToString());
        Debug.Log("TimeSet : " + TimeSet.ToString());
        Debug.Log("Minute_1 : " + Minute_1.ToString());
        Debug.Log("Minute_2 : " + Minute_2.ToString());
        Debug.Log("Minute_3 : " + Minute_3.ToString());
        Debug.Log("Minute_4 : " + Minute_4.ToString());
        Debug.Log("Minute_5 : " + Minute_5.ToString());
        Debug.Log("Present : " + Present.ToString());
        Debug.Log("Heart : " + Heart.ToString());
        Debug.Log("StartDay : " + StartDay.ToString());
        Debug.Log("PresentDay : " + PresentDay.ToString());
    }


    private void FixedUpdate()
    {
       // Refreshes the same label as Update, once per physics step.
       Heart_Number.text = PlayerPrefs.GetInt("Heart").ToString();
    }


    /// <summary>
    /// For a Heart of h from 0 to 4, this sets 5 minus h deadlines at 20-minute steps from the
    /// current minute and stamps today as StartDay. With 2 lives at 14:35, StartTime is 875 and the
    /// deadlines are 895, 915 and 935. Calling it again restarts the schedule from now, and slots
    /// beyond the ones written keep their stored value. With 5 or more lives, only TimeSet changes.
    /// </summary>
    public void CreateHeartTime()
    {
        PlayerPrefs.SetInt("TimeSet", 1);
        if (Heart == 0)
        {
            PlayerPrefs.SetInt("StartTime", System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 20);
            PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("StartTime") + 40);
            PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("StartTime") + 60);
            PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("StartTime") + 80);
            PlayerPrefs.SetInt("Minute_5", PlayerPrefs.GetInt("StartTime") + 100);
        }
        if (Heart == 1)
        {
            PlayerPrefs.SetInt("StartTime", System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 20);
            PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("StartTime") + 40);
            PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("StartTime") + 60);
            PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("StartTime") + 80);
        }
        if (Heart == 2)
        {
            PlayerPrefs.SetInt("StartTime", System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 20);
            PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("StartTime") + 40);
            PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("StartTime") + 60);

        }
        if (Heart == 3)
        {
            PlayerPrefs.SetInt("StartTime", System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 20);
            PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("StartTime") + 40);

        }
        if (Heart == 4)
        {
            PlayerPrefs.SetInt("StartTime", System.DateTime.Now.Hour * 60 + System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 20);
        }

    }


    public void Heart_Buy_1()
    {
        // The field and the stored count are raised separately and with no cap, so lives can
        // exceed 5; Heart_Buy_2 and Heart_Buy_3 do the same with 3 and 5.
        Heart = Heart + 1;
        PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 1);
    }
    public void Heart_Buy_2()
    {
        Heart = Heart + 3;
        Debug.Log(Heart);
        PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 3);
    }
    public void Heart_Buy_3()
    {
        Heart = Heart + 5;
        PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 5);
    }
}
