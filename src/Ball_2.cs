/*
 * Drives a ball that rolls forward on its own while a joystick steers it sideways, counts goals
 * from trigger hits, and ends the run on 50 goals or on hitting a goaler. Update moves the ball,
 * spins it and ramps its speed only while alive is true, and a win or a collision sets it false,
 * which freezes all three. Start schedules target two seconds in, which shows the start screen and
 * nearly stops time until start() restores it; Pause and Resume toggle the same slow time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ball_2 : MonoBehaviour {

	private Vector3 move;
	[SerializeField] float speed=3f;
	private bool alive =true;
	private Vector3 ballposition;
	private Transform balltransform;
	public MovementJoystick movementJoystick;
	public GameObject reset;
    private int score = 0;
	public AudioSource audiosoures;
	public AudioSource audiosoures2;
	[SerializeField] Text goalsoccer;
	public AudioClip[] audioclips;
	[SerializeField] GameObject pausemenu;
	[SerializeField] GameObject Start_UI;
	[SerializeField] GameObject ball;
	[SerializeField] GameObject gameoverpanel;
	[SerializeField] GameObject Loading;
	[SerializeField] GameObject Loading_Next;
	[SerializeField] GameObject Goal_BG;
	[SerializeField] GameObject Winner;
	void Start () {
		
		Loading_Next.SetActive(false);
		goalsoccer.text = score.ToString() + ":  ﻞﮔ";
		balltransform = GetComponent<Transform>();
        // Replaces whatever AudioSource was assigned in the inspector with the ball's own, so goal
        // and fail clips play from the ball while audiosoures2 stays separate.
        audiosoures = GetComponent<AudioSource>();
		Invoke("target",2f);
	}


	void Update () {

		if(alive){
			move.z = 1;
			move.y = 0;
			// Forward is fixed at 1 before speed is applied, and the joystick's x is cut to a
			// third, so full deflection steers at a third of the forward rate.
			move.x = movementJoystick.joystickVec.x / 3;

            // Score rises by one per goal, so this check meets 50 exactly; setting alive false
            // stops movement, the ramp and this check.
            if (score == 50)
            {
                Winner.SetActive(true);
                alive = false;
            }

            goalsoccer.text = score.ToString() + " : ﻞﮔ  ";
			// Translating in world space keeps the path straight even though the next line keeps
			// rolling the ball about its x axis.
			balltransform.Translate ( move*speed*Time.deltaTime,Space.World);
            balltransform.Rotate(Vector3.right * 100 * speed * Time.deltaTime, Space.World);


            // Speed grows per frame in shrinking steps, scaled by timeScale so it holds while time
            // is slowed, and the ramp depends on frame rate. From 3, reaching 20 takes 1700
            // frames; 20 to 30 takes another 5000.
            if (speed <= 20)
            {
                speed = speed + 0.01f * Time.timeScale;
            }
            else if (speed <= 30)
            {
                speed = speed + 0.002f * Time.timeScale;
            }
            else if (speed <= 40)
            {
                speed = speed + 0.001f * Time.timeScale;
            }
            else if (speed <= 50)
            {
                speed = speed + 0.0005f * Time.timeScale;
            }
            else
            {
                speed = speed + 0.0001f * Time.timeScale;
            }
        }
        
	}

	public void restart(){
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}

	void OnCollisionEnter(Collision collision){

		if (collision.transform.tag =="goaler"){
		audiosoures2.Stop();
		// audioclips needs at least two entries: index 1 is the failure sound and index 0 the goal
		// sound.
		audiosoures.clip =audioclips[1];
		audiosoures.Play();
		alive=false;
		gameover();
		}

	}

	void OnTriggerEnter(Collider other){

		if (other.transform.tag == "Goal") {

			audiosoures.clip = audioclips[0];
			audiosoures.Play();
            score++;
            print("score : " + score);
        
        	
			
		}

	}
	public void Pause(){
		pausemenu.SetActive (true);
		Time.timeScale = 0.001f;
	}
	public void Resume(){
		pausemenu.SetActive (false);
		Time.timeScale = 1f;
	}

	public void start(){
		Start_UI.SetActive(false);
		Time.timeScale = 1f;
	}

	public void Home () {
		Time.timeScale = 1f;
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex -1);
	}
	public void gameover(){
		gameoverpanel.SetActive(true);

		Goal_BG.SetActive(false);
	}
	public void target(){
		Start_UI.SetActive (true);
		Time.timeScale = 0.001f;
	}

	public void Next () {

		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1 );
	}
		public void loading_1 () {

		Loading_Next.SetActive(true);
		Invoke("Next",2f);
	}


	
}
