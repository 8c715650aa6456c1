/*
 * A click starts a real-time countdown that destroys target once setTime seconds have passed; when
 * destroyPath is given, target is found by that name at start.
 */
using UnityEngine;

public class ClickDestroy : MonoBehaviour {
	public GameObject target;
	public string destroyPath;
	public float setTime;
	private float timer;

	private void Start () {
		if(destroyPath != string.Empty){
			target = GameObject.Find(destroyPath);
		}
	}

	private void OnClick () {
		// Any value above zero arms the countdown; zero means idle.
		timer = 0.01f;
	}

	private void Update () {
		if(timer > 0){
			timer += RealTime.deltaTime;
			if(timer >= setTime){
				timer = 0;

				if(target != null){
					Destroy(target);
				}
			}
		}
	}
}
