/*
 * Loads the prefab at path on start and spawns it here, either at once when notNeedClick is set or
 * on every click otherwise.
 */
using UnityEngine;

public class CallSomething : MonoBehaviour {
	public bool notNeedClick;
	public string path;
	private GameObject something;

	private void Start () {
		something = Resources.Load(path) as GameObject;

		if(notNeedClick)
		Instantiate(something, transform.position, Quaternion.identity);
	}

	private void OnClick () {
		if(!notNeedClick)
		Instantiate(something, transform.position, Quaternion.identity);
	}
}
