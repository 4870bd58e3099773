/*
 * Draws a row of half-size levelStick icons at the top left, one for each spawnLevel of this
 * object's zombie_spawner.
 */
using UnityEngine;

public class dm_identifier : MonoBehaviour {

	public Texture levelStick;
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnGUI(){
		for (int i=0;i<gameObject.GetComponent<zombie_spawner>().spawnLevel;i++) {
			GUI.DrawTexture(new Rect((levelStick.width/2*i)+10, 10, levelStick.width/2, levelStick.height/2), levelStick);
		}
	}
}
