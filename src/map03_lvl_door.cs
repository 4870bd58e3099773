/*
 * Level exit door. Each frame, a 2-unit ray from the main camera looks for a collider tagged
 * doorTag, which shows a prompt, and pressing E starts a fade. When the fade finishes, the pistol
 * ammo is saved to PlayerPrefs and lvlName loads.
 */
using UnityEngine;

public class map03_lvl_door : MonoBehaviour
{
	public string doorTag;
	public string lvlName = "map3_loading";
	public Texture button;
	private bool draw;
	
	public bool fade;
	public Texture black;
	private float fadeTime;
	
	void Start ()
	{
	
	}
	
	
	void Update ()
	{
		draw = false;
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.transform.position,Camera.main.transform.forward,out hit,2.0f))
		{
			if (hit.collider.gameObject.tag == doorTag) 
			{
				draw = true;
				if (Input.GetKeyDown(KeyCode.E))
				{
					fadeIn();
				}
			}
		}
	}
	
	
	void FixedUpdate ()
	{
		if (fade)
		{
			// At 0.004 per physics step, the overlay reaches full opacity after 250 steps.
			fadeTime+=0.004f;
			if (fadeTime >= 1.0f)
			{
				nextLevel();
			}
		}
	}
	
	void fadeIn ()
	{
		fade = true;
	}
	
	void nextLevel ()
	{
		// weapon_controller is read from this same GameObject, and weapons[0] is saved as the
		// pistol.
		PlayerPrefs.SetInt("pistol_clipsize",GetComponent<weapon_controller>().weapons[0].clipSize);
		PlayerPrefs.SetInt("pistol_clips",GetComponent<weapon_controller>().weapons[0].clips);
		Application.LoadLevel(lvlName);
	}
	
	
	void OnGUI ()
	{
		if (draw)
		{
			GUI.DrawTexture(new Rect(Screen.width/2-button.width/2,Screen.height/2-button.height/2,button.width,button.height),button);
		}
		if (fade)
		{
			GUI.color = new Color(1, 1, 1, fadeTime);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),black);
		}
	}
}
