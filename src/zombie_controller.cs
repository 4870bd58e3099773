/*
 * Per-zombie health, combat and dismemberment logic. Start finds the player, makes every
 * descendant Rigidbody kinematic and, when distructive, looks up the limb meshes by child name.
 * FixedUpdate toggles the ambient AudioSource by player distance, points zombie_move at itself
 * near a Log or at the player otherwise, and ticks a shared attack counter that damages logs and
 * the player. applyDamage lowers health, and on death it disables movement, moves children to
 * PlayerIgnore, enables the ragdoll, pays 25 coins and schedules destruction. The rush methods
 * hide a limb once, with the rush clip.
 */
using UnityEngine;

public class zombie_controller : MonoBehaviour
{
	public int health = 100;
	
	/// <summary>
	/// Filled in Start by name lookup when still null.
	/// </summary>
	[HideInInspector]
	public GameObject head, leftHand, rightHand;
	public string head_name = "mesh_Head";
	public string leftHand_name = "mesh_L_UpperArm";
	public string leftHand2_name = "mesh_L_Forearm";
	public string leftHand3_name = "mesh_L_Hand";
	public string rightHand_name = "mesh_R_UpperArm";
	public string rightHand2_name = "mesh_R_Forearm";
	public string rightHand3_name = "mesh_R_Hand";
	/// <summary>
	/// Forearm and hand pieces that are hidden together with the matching upper arm.
	/// </summary>
	GameObject leftHand2,leftHand3,rightHand2,rightHand3;
	
	public Rigidbody headBody;
	/// <summary>
	/// When false, the limb lookup is skipped and all three rush methods do nothing.
	/// </summary>
	public bool distructive = true;
	
	public float destroyTimeOut = 10.0f;
	
	AudioSource sound;
	public AudioClip hit, rush, death;
	public GameObject player;
	
	/// <summary>
	/// Attack cooldown shared by the log and player attacks. At 0.1 per physics step from 10, a hit
	/// lands about every 100 steps, and twice as often when a log and the player are both in range.
	/// </summary>
	float counter = 10;
	
	public AudioClip woodHit;

	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		// Keeps the ragdoll inert until death, and enableRagdoll reverses this.
		disableRagdoll(transform);
		if (distructive)
		{
			if (head == null)
				head = transform.FindChild(head_name).gameObject;
				
			if (leftHand == null)
				leftHand = transform.FindChild(leftHand_name).gameObject;
			if (leftHand2 == null)
				leftHand2 = transform.FindChild(leftHand2_name).gameObject;
			if (leftHand3 == null)
				leftHand3 = transform.FindChild(leftHand3_name).gameObject;
			
			if (rightHand == null)
				rightHand = transform.FindChild(rightHand_name).gameObject;
			if (rightHand2 == null)
				rightHand2 = transform.FindChild(rightHand2_name).gameObject;
			if (rightHand3 == null)
				rightHand3 = transform.FindChild(rightHand3_name).gameObject;
		}
		// The child named sound plays the hit, rush and death clips, separate from the root
		// AudioSource used for the ambient loop.
		sound = transform.FindChild("sound").GetComponent<AudioSource>();
	}
	
	
	void FixedUpdate ()
	{
		
		float distance = Vector3.Distance(transform.position,player.transform.position);
		// The ambient loop plays only within 10 units of the player, and it is disabled on death,
		// which stops both branches from acting.
		if (distance <= 10.0f)
		{
			if (GetComponent<AudioSource>().enabled && !GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Play();
			}
		}else
		{
			if (GetComponent<AudioSource>().enabled && GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
			}
		}
		
		if (health > 0)
		{
			// Net effect of the loop: target is this zombie's own transform if any log is within
			// attackDistance, otherwise the player, so zombie_move halts at the log.
			GameObject[] logs = GameObject.FindGameObjectsWithTag("Log");
			if (logs.Length > 0)
			{
				foreach(GameObject log in logs)
				{
					if (Vector3.Distance(transform.position,log.transform.position) <= GetComponent<zombie_move>().attackDistance)
					{
						GetComponent<zombie_move>().target = transform;
						counter-=0.1f;
						if (counter <= 0.0f)
						{
							log.GetComponent<log_control>().applyDamage(25);
							counter = 10;
							AudioSource.PlayClipAtPoint(woodHit,log.transform.position);
						}
						break;
					}else
					{
						GetComponent<zombie_move>().target = player.transform;
					}
				}
			}else
			{
				GetComponent<zombie_move>().target = player.transform;
			}
			
			// This check runs independently of the log check, so both can decrement counter in the
			// same step.
			if (Vector3.Distance(transform.position,player.transform.position) <= GetComponent<zombie_move>().attackDistance)
			{
				counter-=0.1f;
				if (counter <= 0.0f)
				{
					player.GetComponent<weapon_controller>().applyDamage(10);
					counter = 10;
				}
			}
		}
	}
	
	
	public void Update ()
	{

	}
	
	/// <summary>
	/// Runs only while the head is still active. The rush clip sounds only while the root
	/// AudioSource is enabled, that is, before death.
	/// </summary>
	public void headRush()
	{
		if (distructive)
		{
			if (head.activeSelf)
			{
				if (GetComponent<AudioSource>().enabled)
				{
					sound.clip = rush;
					sound.Play();
				}
				head.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Unlike headRush, the rush clip plays whether or not the zombie is alive.
	/// </summary>
	public void leftHandRush()
	{
		if (distructive)
		{
			if (leftHand.activeSelf)
			{
				sound.clip = rush;
				sound.Play();
				leftHand.SetActive(false);
				leftHand2.SetActive(false);
				leftHand3.SetActive(false);
			}
		}
	}
	
	public void rightHandRush()
	{
		if (distructive)
		{
			if (rightHand.activeSelf)
			{
				sound.clip = rush;
				sound.Play();
				rightHand.SetActive(false);
				rightHand2.SetActive(false);
				rightHand3.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Once health is 0 or below, further damage is ignored, so the death handling runs only once.
	/// </summary>
	public void applyDamage (int dmg)
	{
		if (health > 0)
		{
			health-=dmg;
			sound.clip = hit;
			sound.Play();
			if (health <= 0)
			{
				GetComponent<zombie_move>().enabled = false;
				GetComponent<NavMeshAgent>().enabled = false;
				GetComponent<AudioSource>().enabled = false;
				GetComponent<Animation>().Stop();
				// Damage of 100 or more skips the death clip. For example, 100 damage on full
				// health leaves only the hit clip playing.
				if (dmg < 100)
				{
					sound.clip = death;
					sound.Play();
				}
				// Every descendant moves to PlayerIgnore, but the root keeps its layer.
				changeLayer(transform);
				enableRagdoll(transform);
				player.GetComponent<weapon_controller>().coins+=25;
				Invoke("DestroyNow",destroyTimeOut);
				Destroy (GetComponent<CapsuleCollider>());
			}
		}
	}
	
	void DestroyNow ()
	{
		Destroy (this.gameObject);
	}
	
	/// <summary>
	/// Depth-first over all descendants, not including the root itself.
	/// </summary>
	void disableRagdoll (Transform chld)
	{
		for (int i=0; i<chld.childCount;i++)
		{
			if (chld.GetChild(i).gameObject.GetComponent<Rigidbody>() != null)
			{
				chld.GetChild(i).gameObject.GetComponent<Rigidbody>().isKinematic = true;
			}
			disableRagdoll(chld.GetChild(i));
		}
	}
	
	void enableRagdoll (Transform chld)
	{
		for (int i=0; i<chld.childCount;i++)
		{
			if (chld.GetChild(i).gameObject.GetComponent<Rigidbody>() != null)
			{
				chld.GetChild(i).gameObject.GetComponent<Rigidbody>().isKinematic = false;
			}
			enableRagdoll(chld.GetChild(i));
		}
	}
	
	void changeLayer (Transform chld)
	{
		for (int i=0; i<chld.childCount;i++)
		{
			chld.GetChild(i).gameObject.layer = LayerMask.NameToLayer("PlayerIgnore");
			changeLayer(chld.GetChild(i));
		}
	}
}
