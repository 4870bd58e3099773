using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class map00_events : MonoBehaviour {



	public Toggle toggleLow;
	public Toggle toggleGood;
	public Toggle toggleBest;
	public Slider slider;

	bool fade; //Fadeout scene, when switch level. (not sure be to used in this scene)
	float time = 0; //timer for alpha-channel of black cover.
	Texture black; //black texture (not sure be to used in this scene)
	string lvl; //level to switch (not sure be to used in this scene)

	void Start ()
	{

		toggleLow.onValueChanged.AddListener (switchGraphicToLow);
		toggleGood.onValueChanged.AddListener (switchGraphicToGood);
		toggleBest.onValueChanged.AddListener (switchGraphicToBest);
		// GetFloat returns 0 when the key has never been saved, so the slider starts at 0 or at
		// its minimum.
		slider.value = PlayerPrefs.GetFloat ("sensivity");
		
	}

	/// <summary>
	/// At a 0.02 s fixed step, 0.005 per step reaches 1 after 200 steps, about 4 s.
	/// </summary>
	void FixedUpdate(){
		
		if (fade)
			time += 0.005f;
		
		// setLevel must have set lvl before fadeLevel starts the fade.
		if (time >= 1)
			Application.LoadLevel (lvl); //change level when faded
		
	}

	//Play button click.
	public void click () {
		GameObject.Find ("snd").GetComponent<AudioSource> ().Play ();
	}

	//On sensivity slider change, set sensivity as its value.
	public void setSensivity(float value){
		// Stores slider.value rather than the argument. Both match when the slider itself calls
		// this.
		PlayerPrefs.SetFloat ("sensivity", slider.value);
	}

	public void setTexture(Texture t){
		black = t;
	}

	public void setLevel(string level){
		lvl = level;
	}

	public void fadeLevel () {
		fade = true;
	}

	public void quit () {
		Application.Quit ();
	}

	public void enableWnd(GameObject wnd){
		wnd.SetActive(true);
	}
	
	public void disableWnd(GameObject wnd){
		wnd.SetActive(false);
	}

	//switch graphics quality.
	public void switchGraphicToLow(bool on) {
		if(on) QualitySettings.SetQualityLevel (0);
		
	}

	public void switchGraphicToGood(bool on) {
		if (on) QualitySettings.SetQualityLevel (1);
		
	}

	public void switchGraphicToBest(bool on) {
		if (on) QualitySettings.SetQualityLevel (2);
		
	}

	public void loadLevel(string level){
		Application.LoadLevel (level);
	}
	
	/// <summary>
	/// Reverses the pause: hides the Menu-tagged object, relocks the cursor, re-enables movement
	/// and restores time. FindGameObjectWithTag finds only active objects, so the menu must be
	/// active.
	/// </summary>
	public void resume(){
		GameObject.FindGameObjectWithTag ("Menu").SetActive (false);
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<FirstPersonController> ().enabled = true;
		Time.timeScale = 1;
	}

	void OnGUI(){
		if (fade) {
			// time doubles as alpha, so the black overlay goes from clear to opaque.
			GUI.color = new Color(1, 1, 1, time);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), black);
		}
	}
}
