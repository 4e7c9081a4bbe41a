/*
 * At start, nudges the template cloud's height and depth, gives it a random sprite, and then
 * spawns clones around it at random offsets as children of this object. SetLevel only shows or
 * hides the sun.
 */
using UnityEngine;

public class NubesScript : MonoBehaviour
{
	public Transform nube;
	public Transform sun;
	
	private float speed;
	
	void Awake() {
		Application.targetFrameRate = 600;
	}
	
	// Use this for initialization
	void Start () {
		speed = -3f;
		float y = Random.Range(-0.1f, 0.1f);
		// The integer Range excludes 2, so z is -1, 0 or 1.
		int z = Random.Range(-1, 2);
		nube.transform.position = new Vector3(speed > 0 ? -nube.transform.position.x : nube.transform.position.x, nube.transform.position.y + y, z);
		nube.GetComponent<NubeScript>().GetRandomCloud();
		int cantidad = Random.Range(5, 15);
		// The bound is inclusive, so a count of 5 to 14 produces 6 to 15 clones. Clone i lands at
		// the template's x + 2 − 3·x·i, with x random in [−1, 1], so clones spread to both sides.
		for(int i = 0 ; i <= cantidad ; i++) {
			float x = Random.Range(-1f, 1f);
			y = Random.Range(-1f, 1f);			
			z = Random.Range(-1, 2);
			Transform copy = Instantiate(nube, new Vector3(nube.transform.position.x + speed * x * i + 2, nube.transform.position.y + y, z), Quaternion.identity);
			copy.transform.parent = transform;
		}
	}
	
	public void SetLevel(int level) {
		// The sun is visible only on level 3.
		if (level == 3) {
			sun.gameObject.SetActive(true);
		} else {
			sun.gameObject.SetActive(false);
		}
	}
}
