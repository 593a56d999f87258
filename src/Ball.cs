/*
 * Runs one level of a rolling-ball game: each frame it moves the ball forward and sideways from a
 * joystick, speeds it up, spins it and keeps its x position inside a lane whose width depends on
 * the level number. Trigger contacts with objects tagged "Goal" raise the score; when it equals
 * ScoreWin the win panel opens and the score is added to the stored "Bally" total. A collision
 * with an object tagged "goaler" stops movement and opens a continue offer priced in hearts by
 * score; if no continue is bought within three seconds, the game-over path runs and may charge a
 * heart. Hearts, "Bally", level progress and a chain of Minute_1 to Minute_5 values are kept in
 * PlayerPrefs. UI buttons call the public methods to pause, start, restart and load other scenes,
 * mostly after a two-second Invoke delay.
 */
using UnityEngine;


using System;
using Random = System.Random;
using TMPro;

using UnityEngine.SceneManagement;

using UnityEngine.Android;


using UnityEngine.UI;


public class Ball : MonoBehaviour
{


    /// <summary>
    /// Base forward speed; Start adds 3, 6 or 10 for SpeedLevel 1, 2 or 3, Update raises it every
    /// frame, and it scales both the translation and the spin.
    /// </summary>
    [SerializeField]
    private float speed = 3f;



    /// <summary>
    /// move is rebuilt each alive frame as a local direction: z is always 1, y is 0 and x is a
    /// third of the last non-zero joystick x.
    /// </summary>
    Vector3 move, ballposition;
    Transform balltransform;

    float RotateOfSpeed;

    /// <summary>
    /// Update sets joystickVec.x back to 0 at the end of each alive frame, so a value only counts
    /// as input if the joystick writes it again before the next Update.
    /// </summary>
    public MovementJoystick movementJoystick;

    /// <summary>
    /// Raised by one per Goal trigger; it is compared with ScoreWin, sets the continue price and is
    /// added to "Bally" on win or game over.
    /// </summary>
    public int score;

    /// <summary>
    /// Gates all of Update; set false on a win or a goaler collision and true again only when a
    /// continue is taken.
    /// </summary>
    private bool alive = true;

    /// <summary>
    /// Start overwrites the inspector value with the AudioSource on this GameObject; it plays clip
    /// 0 on a goal and clip 1 on game over.
    /// </summary>
    public AudioSource audiosoures;

    public AudioSource audiosoures2;

    [SerializeField] private Text goalsoccer;

    /// <summary>
    /// Needs at least two entries: index 0 is played on a goal and index 1 on game over.
    /// </summary>
    public AudioClip[] audioclips;

    /// <summary>
    /// Fixed message pool; Start puts one entry, chosen uniformly at random, into LoseText.
    /// </summary>
    private string[] LoseTextBox = {
        "ﺩﻮﺷ ﯽﻤﻧ ﺮﺴﻴﻣ ﺞﻨﮔ ﺞﻧﺭ ﻩﺩﺮﺑﺎﻧ",
        "ﺪﺷ ﻒﯿﺣ",
        "ﻦﮐ ﯽﻌﺳ ﻩﺭﺎﺑﻭﺩ",
        "ﯽﻨﮐ ﺵﻼﺗ ﺮﺘﺸﯿﺑ ﺪﯾﺎﺑ",
        "ﯽﻧﻮﺘﯿﻣ ﻮﺗ",
        "ﻦﮐ ﺖﻗﺩ ﺮﺘﺸﯿﺑ",
        "ﻩﺭﺎﺑﻭﺩ ، ﯼﺪﺷ ﮏﯾﺩﺰﻧ ﯽﻠﯿﺧ",
        "ﻮﺸﻧ ﺪﯿﻣﺍﺎﻧ",
        "ﯽﻨﮐ ﻝﺮﺘﻨﮐ ﭖﻮﺗ ﻦﮐ ﯽﻌﺳ",
        "ﻪﺷﺎﺑ ﻪﺘﺷﺍﺪﻧ ﺱﺮﺘﺳﺍ"
    };

    /// <summary>
    /// Same scheme as LoseTextBox, feeding WinText once per scene load.
    /// </summary>
    private string[] WinTextBox = {
        "ﯽﺘﺴﻧﻮﺗ ﯼﺪﯾﺩ",
        "ﻦﯾﺮﻓﺁ",
        "ﯼﺪﺷ ﻖﻓﻮﻣ ﺖﯾﺎﻬﻧ ﺭﺩ",
        "ﺪﺷ ﻻﺎﺣ ﻥﺎﻫﺁ",
        "ﻪﻨﻨﻨﻨﻨﻨﻨﯿﯿﯿﯿﯿﯿﯿﻤﻫ",
        "ﻢﮕﯿﻣ ﮏﯾﺮﺒﺗ ﺖﻬﺑ",
        "(; ﺩﻮﺑ ﯽﺴﻧﺎﺷ",
        "ﺎﯾﺪﺷ ﻩﺪﻧﺮﺑ ﯽﺧﻮﺷ ﯽﺧﻮﺷ",
        "ﯽﮕﻧﺭﺯ ﯽﻠﯿﺧ",
        "ﯼﺪﻌﺑ ﻢﯾﺮﺑ ﻥﺰﺑ",
        "ﺍﺍﺎﯿﺸﯿﻣ ﯼﺰﯿﭼ ﻪﯾ ﯼﺭﻮﺨﻧ ﯽﺷﺮﺗ"
    };

    /// <summary>
    /// Continue price in hearts, set by Lose_Continue_Window from the score as 1, 2, 3, 5 or 10.
    /// </summary>
    private int Heart_Lose_Continue_Number;

    private int Heart_Lose_Continue_Seconde_1;

    private int Heart_Lose_Continue_Seconde_2;


    /// <summary>
    /// Build index after the current one; loading_1 compares it with the stored LevelPassed.
    /// </summary>
    private int NextSceneLoad;


    /// <summary>
    /// 0 while a continue offer is unanswered or was refused, 1 after a continue is taken; the
    /// delayed Lose_Continue_Window_2 ends the run only while it is 0.
    /// </summary>
    private int Lose_Continue_Status;


    /// <summary>
    /// Turned off for three seconds after a continue so the ball can get clear of the obstacle it
    /// hit.
    /// </summary>
    [SerializeField]
    SphereCollider BallColider;

    void Start()
    {

        // The cap matters because the speed increase in Update is applied per frame, not per
        // second.
        Application.targetFrameRate = 60;

        Lose_Continue.SetActive(false);


        Loading_Next.SetActive(false);

        goalsoccer.text = score.ToString() + ":  ﻞﮔ";
        ManyGoal.text = "ﻞﮔ ﺎﺗ " + ScoreWin.ToString() + " : ﻑﺪﻫ";
        LevelNumber.text = Level_num.ToString() + " ﻪﻠﺣﺮﻣ";
        LevelNumber_End.text = Level_num.ToString() + " ﻪﻠﺣﺮﻣ";
        LevelNumber_Win.text = Level_num.ToString() + " ﻪﻠﺣﺮﻣ";

        // Level_num 47 replaces the number in all three level labels with a fixed string; the same
        // value also routes losses through gameover_FirstLevelGame.
        if (Level_num == 47)
        {
            LevelNumber.text = "33 ﻪﻠﺣﺮﻣ \r\n(ﯽﺸﯾﺎﻤﻧ)";
            LevelNumber_End.text = "33 ﻪﻠﺣﺮﻣ \r\n(ﯽﺸﯾﺎﻤﻧ)";
            LevelNumber_Win.text = "33 ﻪﻠﺣﺮﻣ \r\n(ﯽﺸﯾﺎﻤﻧ)";

        }

        // PlayerPrefs.GetInt returns 0 for a key that was never set, so a fresh install shows 0.
        Bally_text.text = PlayerPrefs.GetInt("Bally").ToString();




        print("speedlevel : " + PlayerPrefs.GetInt("SpeedLevel").ToString());



        balltransform = GetComponent<Transform>();

        // Replaces whatever was assigned in the inspector with the AudioSource on this GameObject.
        audiosoures = GetComponent<AudioSource>();




        // After two seconds target shows Start_UI and drops timeScale to 0.001, nearly freezing
        // play until the start button calls start().
        Invoke("target", 2f);

        // Saved so Home can load buildIndex - BI, which is always build index 0; in scene 5, BI is
        // 5 and Home loads 5 - 5 = 0.
        BI = SceneManager.GetActiveScene().buildIndex;

        LoseText.text = LoseRandomWord();
        WinText.text = WinRandomWord();

        // Cleared on every scene load so the first game over of a run can charge a heart.
        HeartDecreasing = 0;


        // With the default base of 3, SpeedLevel 1 starts the ball at 6, level 2 at 9 and level 3
        // at 13; any other stored value adds nothing.
        if (PlayerPrefs.GetInt("SpeedLevel") == 1)
        {
            speed += 3f;
        }

        if (PlayerPrefs.GetInt("SpeedLevel") == 2)
        {
            speed += 6f;
        }

        if (PlayerPrefs.GetInt("SpeedLevel") == 3)
        {
            speed += 10f;
        }

        // Starting with Vector3.forward gives an x of 0, so the ball rolls straight until the
        // joystick first reports a non-zero x.
        moveDirection = Vector3.forward;

    }

    /// <summary>
    /// Keeps the last non-zero joystick x; since it is only replaced on new input, the ball keeps
    /// its sideways drift after the stick is released.
    /// </summary>
    private Vector3 moveDirection;

    // Update is called once per frame
    void Update()
    {


        if (alive)
        {

            move.z = 1f;

            move.y = 0f;

            // Example: joystick x 0.6 gives moveDirection.x 0.6 and move.x 0.2; at speed 6 and a
            // 1/60 s frame the step is (0.02, 0, 0.1).
            if (movementJoystick.joystickVec.x != 0f)
            {
                moveDirection = Vector3.right * movementJoystick.joystickVec.x;
            }

            // Read from PlayerPrefs every frame so a heart change from a bought continue shows at
            // once.
            Heart_Number.text = PlayerPrefs.GetInt("Heart").ToString();


            move.x = moveDirection.x / 3f;



            // Score rises by one at a time, so it passes through ScoreWin exactly; a fractional
            // ScoreWin is never equal and the win never triggers. Setting alive false stops
            // Update, so the reward is added once.
            if (score == ScoreWin)
            {
                Winner.SetActive(true);
                Bally_Number_Win.text = "+" + score.ToString();
                PlayerPrefs.SetInt("Bally", PlayerPrefs.GetInt("Bally") + score);
                alive = false;

            }

            // In level 40, a score of 45 schedules loading_1 five seconds later, which records
            // progress and loads the next build index.
            if (Level_num == 40)
            {
                if (score == 45)
                {
                    Invoke("loading_1", 5f);

                }
            }







            // Rewritten every frame, so the label follows goals without a separate update call.
            goalsoccer.text = score.ToString() + " : ﻞﮔ  ";







            if (Time.deltaTime > 0.017f)
            {







                RotateOfSpeed = 20f;
            }

            if (speed > 20)
            {





                RotateOfSpeed = 60f;
            }


            // The step is multiplied by deltaTime, so distance per second does not depend on frame
            // rate even though the speed growth does. The spin is about local x and grows with
            // both Rotate_Speed and speed.
            balltransform.Translate(move * speed * Time.deltaTime, Space.Self);
            balltransform.Rotate(Vector3.right * Rotate_Speed * speed * Time.deltaTime, Space.Self);





            // The speed rises per frame, scaled by timeScale so it holds while time is slowed, and
            // the rate depends on frame rate. At 60 fps, going from 3 to 20 takes about 1700
            // frames, roughly 28 s.
            if (speed <= 20f) speed += 0.01f * Time.timeScale;
            else if (speed <= 30f) speed += 0.002f * Time.timeScale;
            else if (speed <= 40f) speed += 0.001f * Time.timeScale;
            else if (speed <= 50f) speed += 0.0005f * Time.timeScale;
            else speed += 0.0001f * Time.timeScale;


            // Levels above 20 use a wider lane: past 10.5 the ball is put back to 9, below -10.4
            // to -9; smaller levels use 5.3 to 4.5 and -5.9 to -5, snapping inside the limit
            // rather than onto it.
            if (Level_num > 20)
            {

                if (balltransform.position.x > 10.5f)
                {
                    balltransform.position = new Vector3(9f, balltransform.position.y, balltransform.position.z);
                }
                else if (balltransform.position.x < -10.4f)
                {
                    balltransform.position = new Vector3(-9f, balltransform.position.y, balltransform.position.z);
                }
                movementJoystick.joystickVec.x = 0f;


                // Returning here keeps the narrow-lane clamp below from also applying to wide
                // levels.
                return;

            }










            if (balltransform.position.x > 5.3f)
            {
                balltransform.position = new Vector3(4.5f, balltransform.position.y, balltransform.position.z);
            }
            else if (balltransform.position.x < -5.9f)
            {
                balltransform.position = new Vector3(-5f, balltransform.position.y, balltransform.position.z);
            }
            movementJoystick.joystickVec.x = 0f;

        }
    }

    /// <summary>
    /// With at least one heart the current scene reloads; with none, loading_Home shows the loading
    /// panel and goes to build index 0 after two seconds.
    /// </summary>
    public void restart()
    {
        if (PlayerPrefs.GetInt("Heart") > 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else
        {
            loading_Home();
        }
    }

    /// <summary>
    /// Reloads the current scene without checking hearts.
    /// </summary>
    public void restart_First_Level_Game()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Stopping alive freezes movement and speed growth while the continue offer is shown.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "goaler")
        {
            alive = false;
            Lose_Continue_Window();
        }
    }

    /// <summary>
    /// The int overload of UnityEngine.Random.Range excludes the upper bound, so any index from 0
    /// to Length - 1 can come out.
    /// </summary>
    string LoseRandomWord()
    {
        return LoseTextBox[UnityEngine.Random.Range(0, LoseTextBox.Length)];
    }

    string WinRandomWord()
    {
        return WinTextBox[UnityEngine.Random.Range(0, WinTextBox.Length)];
    }

    /// <summary>
    /// Only the score changes here; the win check against ScoreWin happens in the next Update.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Goal")
        {


            audiosoures.clip = audioclips[0];
            audiosoures.Play();

            score++;

            Debug.Log("score : " + score.ToString());
        }
    }

    [SerializeField]
    GameObject pausemenu;

    [SerializeField]
    GameObject Start_UI;


    [SerializeField]
    GameObject ball;

    [SerializeField]
    GameObject gameoverpanel;

    [SerializeField]
    GameObject Loading;


    [SerializeField]
    GameObject Loading_Next;



    [SerializeField]
    GameObject Goal_BG;


    [SerializeField]
    GameObject Pause_BG;

    [SerializeField]
    GameObject Winner;


    [SerializeField]
    GameObject Lose_Continue;



    /// <summary>
    /// Goal count that wins the level, compared by equality with the int score.
    /// </summary>
    [SerializeField]
    float ScoreWin;

    [SerializeField]
    Text ManyGoal;

    /// <summary>
    /// Build index of this scene, set in Start.
    /// </summary>
    int BI;

    [SerializeField]
    Text LevelNumber;

    [SerializeField]
    Text LevelNumber_End;


    [SerializeField]
    Text LevelNumber_Win;

    /// <summary>
    /// Level number set in the inspector; above 20 selects the wide lane, and 40 and 47 trigger the
    /// special cases in Update, Start and Lose_Continue_Window_2.
    /// </summary>
    [SerializeField]
    float Level_num;

    /// <summary>
    /// Multiplier on speed for the per-frame spin.
    /// </summary>
    [SerializeField]
    float Rotate_Speed;

    [SerializeField]
    Text Bally_text;


    [SerializeField]
    Text Heart_Number;


    [SerializeField]
    Text Bally_Number_Lose;

    [SerializeField]
    Text Bally_Number_Win;




    [SerializeField]
    Text Heart_Lose_Continue_Text;




    [SerializeField]
    Text LoseText;


    [SerializeField]
    Text WinText;
    public void Pause()
    {

        pausemenu.SetActive(true);
        // A near-zero timeScale instead of 0 slows play almost to a stop; the per-frame speed
        // increase is also scaled by timeScale, so it nearly stops too.
        Time.timeScale = 0.001f;

    }

    public void Resume()
    {

        pausemenu.SetActive(false);

        Time.timeScale = 1f;


    }

    public void start()
    {

        Start_UI.SetActive(false);
        Time.timeScale = 1f;

    }
    /// <summary>
    /// timeScale is restored first so the next scene does not start in the slowed state left by
    /// Pause or target.
    /// </summary>
    public void Home()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - BI);
    }

    /// <summary>
    /// Stops the second audio source, plays clip 1, adds the score to "Bally", shows the game-over
    /// panel and then lets HeartDecreasing_1 charge at most one heart.
    /// </summary>
    public void gameover()
    {



        audiosoures2.Stop();

        audiosoures.clip = audioclips[1];
        audiosoures.Play();
        Bally_Number_Lose.text = "+" + score.ToString();
        PlayerPrefs.SetInt("Bally", PlayerPrefs.GetInt("Bally") + score);

        gameoverpanel.SetActive(true);

        Pause_BG.SetActive(false);

        HeartDecreasing_1();


    }

    /// <summary>
    /// Same as gameover but charges no heart; used when Level_num is 47.
    /// </summary>
    public void gameover_FirstLevelGame()
    {

        audiosoures2.Stop();

        audiosoures.clip = audioclips[1];
        audiosoures.Play();
        Bally_Number_Lose.text = "+" + score.ToString();
        PlayerPrefs.SetInt("Bally", PlayerPrefs.GetInt("Bally") + score);

        gameoverpanel.SetActive(true);

        Pause_BG.SetActive(false);



    }


    public void target()
    {
        Start_UI.SetActive(true);
        Time.timeScale = 0.001f;


    }



    /// <summary>
    /// 0 means the next game over may charge a heart; HeartDecreasing_1 and loading_Home set it to
    /// 1, while Start and a taken continue reset it to 0.
    /// </summary>
    private int HeartDecreasing;



    /// <summary>
    /// The heart count after the decrement selects one key to write: 4 writes Minute_1 as StartTime
    /// + 15, and 3, 2, 1 and 0 write Minute_2 to Minute_5, each 15 more than the one before.
    /// StartTime is minutes since midnight, so 14:30 gives 870 and Minute_1 885; values are not
    /// wrapped, so 23:50 gives 1445.
    /// </summary>
    private void HeartDecreasing_1()
    {


        // One heart is charged per run, and none when no heart is left. Only a bought continue
        // resets this flag to 0, so a later crash in the same run can charge again.
        if (HeartDecreasing == 0 && PlayerPrefs.GetInt("Heart") > 0)
        {

            PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") - 1);


            HeartDecreasing = 1;



            // A count above 4 after the decrement matches no branch, so only the heart is removed
            // and no time is stored.
            if (PlayerPrefs.GetInt("Heart") == 4)
            {

                PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);



                PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 15);

            }

            else if (PlayerPrefs.GetInt("Heart") == 3)
            {


                PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);

            }

            else if (PlayerPrefs.GetInt("Heart") == 2)
            {


                PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);

            }

            else if (PlayerPrefs.GetInt("Heart") == 1)
            {


                PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);

            }

            else if (PlayerPrefs.GetInt("Heart") == 0)
            {


                PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);



                PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                PlayerPrefs.SetInt("Minute_5", PlayerPrefs.GetInt("Minute_4") + 15);

            }

        }

    }

    /// <summary>
    /// Called after the continue price has already been taken from "Heart"; for the remaining count
    /// n it fills the chain up to Minute_(5 - n). Leading slots that read 0 are rebuilt from
    /// StartTime, then each later slot is the previous one plus 15. Example: 5 hearts, price 3, 2
    /// left; with Minute_1 set and Minute_2 at 0 it writes Minute_2 = Minute_1 + 15 and Minute_3 =
    /// Minute_2 + 15.
    /// </summary>
    private void HeartDecreasing_2(int heartCost)
    {


        // Lose_Continue_Button_Select clears the flag just before calling, so from there this
        // block always runs.
        if (HeartDecreasing == 0)
        {



            if (PlayerPrefs.GetInt("Heart") == 4)
            {

                PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);



                PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 15);

            }

            else if (PlayerPrefs.GetInt("Heart") == 3)
            {

                // A 0 stands for an unset slot, since PlayerPrefs.GetInt returns 0 for a missing
                // key.
                if (PlayerPrefs.GetInt("Minute_1") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);
                }

                else
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 15);
                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);

                }

            }

            else if (PlayerPrefs.GetInt("Heart") == 2)
            {

                if (PlayerPrefs.GetInt("Minute_1") != 0 && PlayerPrefs.GetInt("Minute_2") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                }

                else if (PlayerPrefs.GetInt("Minute_1") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);


                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);
                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                }

                else
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 15);
                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);
                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);

                }

            }

            else if (PlayerPrefs.GetInt("Heart") == 1)
            {

                // Only the leading run of non-zero slots is checked; the first zero found starts
                // the rebuild, and every slot after it is rewritten.
                if (PlayerPrefs.GetInt("Minute_1") != 0 && PlayerPrefs.GetInt("Minute_2") != 0 && PlayerPrefs.GetInt("Minute_3") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);
                }

                else if (PlayerPrefs.GetInt("Minute_2") != 0 && PlayerPrefs.GetInt("Minute_1") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);


                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);
                }

                else if (PlayerPrefs.GetInt("Minute_1") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);


                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);
                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);
                }

                else
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 15);
                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);
                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);


                }

            }

            else if (PlayerPrefs.GetInt("Heart") == 0)
            {

                if (PlayerPrefs.GetInt("Minute_1") != 0 && PlayerPrefs.GetInt("Minute_2") != 0 && PlayerPrefs.GetInt("Minute_3") != 0 && PlayerPrefs.GetInt("Minute_4") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_5", PlayerPrefs.GetInt("Minute_4") + 15);
                }

                else if (PlayerPrefs.GetInt("Minute_1") != 0 && PlayerPrefs.GetInt("Minute_2") != 0 && PlayerPrefs.GetInt("Minute_3") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);


                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);
                    PlayerPrefs.SetInt("Minute_5", PlayerPrefs.GetInt("Minute_4") + 15);
                }

                else if (PlayerPrefs.GetInt("Minute_1") != 0 && PlayerPrefs.GetInt("Minute_2") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);


                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);
                    PlayerPrefs.SetInt("Minute_5", PlayerPrefs.GetInt("Minute_4") + 15);
                }

                else if (PlayerPrefs.GetInt("Minute_1") != 0)
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);


                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);
                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);
                    PlayerPrefs.SetInt("Minute_5", PlayerPrefs.GetInt("Minute_4") + 15);
                }

                else
                {
                    PlayerPrefs.SetInt("StartTime", (System.DateTime.Now.Hour * 60) + System.DateTime.Now.Minute);


                    PlayerPrefs.SetInt("StartDay", System.DateTime.Now.Day);

                    PlayerPrefs.SetInt("Minute_1", PlayerPrefs.GetInt("StartTime") + 15);
                    PlayerPrefs.SetInt("Minute_2", PlayerPrefs.GetInt("Minute_1") + 15);
                    PlayerPrefs.SetInt("Minute_3", PlayerPrefs.GetInt("Minute_2") + 15);
                    PlayerPrefs.SetInt("Minute_4", PlayerPrefs.GetInt("Minute_3") + 15);
                    PlayerPrefs.SetInt("Minute_5", PlayerPrefs.GetInt("Minute_4") + 15);


                }

            }

        }

    }
    /// <summary>
    /// Loads the scene right after the current one in the build order.
    /// </summary>
    public void Next()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    /// <summary>
    /// Each cutscene loader jumps a fixed number of build indices ahead, so these depend on the
    /// scene order in the build settings.
    /// </summary>
    public void Next_Cutscene_2()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 17);

    }

    public void Next_Cutscene_3()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 13);

    }

    public void Next_Cutscene_4()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 9);

    }

    public void Next_Cutscene_5()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 5);

    }

    /// <summary>
    /// Sets "First_Level" to 1, restores normal time so the two-second Invoke delay is not
    /// stretched, then goes to build index 0 through Home.
    /// </summary>
    public void loading_FirstLevel_To_MainMenu()
    {
        Loading_Next.SetActive(true);
        NextSceneLoad = SceneManager.GetActiveScene().buildIndex + 1;

        Time.timeScale = 1f;

        PlayerPrefs.SetInt("First_Level", 1);


        Invoke("Home", 2f);
    }

    /// <summary>
    /// LevelPassed only ever rises: at build index 7, NextSceneLoad is 8; a stored 5 becomes 8,
    /// while a stored 10 stays. The next scene loads two seconds later.
    /// </summary>
    public void loading_1()
    {
        Loading_Next.SetActive(true);
        NextSceneLoad = SceneManager.GetActiveScene().buildIndex + 1;

        if (NextSceneLoad > PlayerPrefs.GetInt("LevelPassed"))
        {
            PlayerPrefs.SetInt("LevelPassed", NextSceneLoad);
        }

        Invoke("Next", 2f);
    }

    public void loading_Cutscene_2()
    {
        Loading_Next.SetActive(true);

        Invoke("Next_Cutscene_2", 2f);
    }

    public void loading_Cutscene_3()
    {
        Loading_Next.SetActive(true);

        Invoke("Next_Cutscene_3", 2f);
    }

    /// <summary>
    /// Setting the flag to 1 blocks any further heart charge in this scene; timeScale goes back to
    /// 1 so the two-second delay runs at normal speed.
    /// </summary>
    public void loading_Home()
    {
        Loading_Next.SetActive(true);

        HeartDecreasing = 1;

        Time.timeScale = 1f;




        Invoke("Home", 2f);
    }

    /// <summary>
    /// Selects the first entry in the project's quality levels; High selects the second.
    /// </summary>
    public void Low()
    {
        QualitySettings.SetQualityLevel(0);
    }

    public void High()
    {
        QualitySettings.SetQualityLevel(1);
    }

    /// <summary>
    /// Price by score: 0 to 9 costs 1 heart, 10 to 19 costs 2, 20 to 29 costs 3, 30 to 39 costs 5
    /// and 40 or more costs 10, so 23 shows "-3". Each branch resets the status, shows the offer,
    /// hides Pause_BG and checks the answer three seconds later.
    /// </summary>
    private void Lose_Continue_Window()
    {
        if (score < 10)
        {
            Lose_Continue_Status = 0;
            Lose_Continue.SetActive(true);

            Pause_BG.SetActive(false);

            Heart_Lose_Continue_Number = 1;
            Heart_Lose_Continue_Text.text = "-" + Heart_Lose_Continue_Number.ToString();

            Invoke("Lose_Continue_Window_2", 3f);

        }
        else if (score >= 10 && score < 20)
        {
            Lose_Continue_Status = 0;
            Lose_Continue.SetActive(true);

            Pause_BG.SetActive(false);

            Heart_Lose_Continue_Number = 2;
            Heart_Lose_Continue_Text.text = "-" + Heart_Lose_Continue_Number.ToString();

            Invoke("Lose_Continue_Window_2", 3f);

        }
        else if (score >= 20 && score < 30)
        {
            Lose_Continue_Status = 0;
            Lose_Continue.SetActive(true);

            Pause_BG.SetActive(false);

            Heart_Lose_Continue_Number = 3;
            Heart_Lose_Continue_Text.text = "-" + Heart_Lose_Continue_Number.ToString();

            Invoke("Lose_Continue_Window_2", 3f);

        }

        else if (score >= 30 && score < 40)
        {
            Lose_Continue_Status = 0;
            Lose_Continue.SetActive(true);

            Pause_BG.SetActive(false);

            Heart_Lose_Continue_Number = 5;
            Heart_Lose_Continue_Text.text = "-" + Heart_Lose_Continue_Number.ToString();

            Invoke("Lose_Continue_Window_2", 3f);

        }

        else if (score >= 40)
        {
            Lose_Continue_Status = 0;
            Lose_Continue.SetActive(true);

            Pause_BG.SetActive(false);

            Heart_Lose_Continue_Number = 10;
            Heart_Lose_Continue_Text.text = "-" + Heart_Lose_Continue_Number.ToString();

            Invoke("Lose_Continue_Window_2", 3f);

        }

    }

    /// <summary>
    /// If no continue was taken within three seconds, the offer closes and game over runs; level 47
    /// uses the variant that charges no heart.
    /// </summary>
    private void Lose_Continue_Window_2()
    {
        if (Level_num != 47)
        {
            if (Lose_Continue_Status == 0)
            {
                Lose_Continue.SetActive(false);
                Invoke("gameover", 0.001f);


            }
        }
        else
        {
            if (Lose_Continue_Status == 0)
            {
                Lose_Continue.SetActive(false);
                Invoke("gameover_FirstLevelGame", 0.001f);


            }
        }
    }

    /// <summary>
    /// Continue without a heart price or check, clearing the flag, resuming play and granting the
    /// same three seconds without a collider.
    /// </summary>
    public void Lose_Continue_Button_Select_First_Level()
    {
        HeartDecreasing = 0;
        Lose_Continue_Status = 1;
        alive = true;
        Lose_Continue.SetActive(false);
        BallColider_TurnOff();
    }


    /// <summary>
    /// Needs at least as many hearts as the price: with 4 hearts and price 3, 1 is left and
    /// HeartDecreasing_2 fills the Minute chain up to Minute_4. With too few hearts the status
    /// stays 0, so the pending check ends the run.
    /// </summary>
    public void Lose_Continue_Button_Select()
    {
        if (PlayerPrefs.GetInt("Heart") >= Heart_Lose_Continue_Number)
        {
            HeartDecreasing = 0;
            Lose_Continue_Status = 1;
            PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") - Heart_Lose_Continue_Number);

            HeartDecreasing_2(Heart_Lose_Continue_Number);

            alive = true;


            Lose_Continue.SetActive(false);

            Pause_BG.SetActive(true);

            BallColider_TurnOff();

        }
        else
        {
            Lose_Continue_Status = 0;


        }


    }

    /// <summary>
    /// Toggles instead of setting false, and BallColider_TurnOn toggles back after three seconds;
    /// the pair restores the starting state when one pair is pending at a time.
    /// </summary>
    private void BallColider_TurnOff()
    {
        BallColider.enabled = !BallColider.enabled;

        Invoke("BallColider_TurnOn", 3f);
    }

    private void BallColider_TurnOn()
    {
        BallColider.enabled = !BallColider.enabled;

    }




}
