/*
 * Builds a row of mountains from one template. It gives the template and each copy the configured
 * horizontal speed, and adds 10 to 19 copies spaced 5 units apart to the right, parented to this
 * object.
 */
using UnityEngine;

public class MontanasScript : MonoBehaviour {

	public Transform montana;
	public float speed;

	void Awake(){
		Application.targetFrameRate = 600;
	}

	// Use this for initialization
	void Start () {
		montana.GetComponent<MontanaScript>().speed = new Vector3(speed, 0, 0);
		montana.GetComponent<MontanaScript>().GetMontana();
		int repetitions = UnityEngine.Random.Range(10, 20);
		for(int i = 1; i <= repetitions; i++){
			// Copy i sits i times 5 units right of the template, so 15 copies span 75 units.
			Transform copy = Instantiate(montana, new Vector3(montana.transform.position.x + i * 5, montana.transform.position.y, montana.transform.position.z), Quaternion.identity);
			copy.GetComponent<MontanaScript>().speed = new Vector3(speed, 0, 0);
			copy.transform.parent = transform;
		}
	}

}
