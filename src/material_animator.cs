/*
 * Pulses a yellow emission on each non-null assigned material every frame.
 */
using UnityEngine;

public class material_animator : MonoBehaviour
{
	public Material[] materials;
	private float ems;

	void Start ()
	{
	
	}
	
	
	void Update ()
	{
		// ems ping-pongs between 0 and 0.3, and each sweep takes 0.9 seconds.
		ems = Mathf.PingPong(Time.time/3.0f,0.3f);
		Color baseColor = Color.yellow;
		Color finalColor = baseColor*ems;
		foreach (Material mat in materials)
		{
			if (mat != null)
			{
				mat.SetColor("_EmissionColor", finalColor);
			}
		}
	}
}
