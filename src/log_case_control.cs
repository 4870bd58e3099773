/*
 * Only holds inspector data: log slots, log_control references, a log prefab and a repair cost.
 */
using UnityEngine;

public class log_case_control : MonoBehaviour {

	[SerializeField]
	public Transform[] logPos;
	public log_control[] logs;

	public GameObject logInst;

	public int repairCost = 100;
	
	void Start () {

	}
	
	void Update () {

	}
}
