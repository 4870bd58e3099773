using UnityEngine;

//barricade log: zombies damage it, and it is destroyed at zero health, so its log case slot reads empty.
public class log_control : MonoBehaviour {

	public int health = 100;

	public void applyDamage (int dmg) {
		health -= dmg;
		if (health <= 0) {
			Destroy (gameObject);
		}
	}
}
