using UnityEngine;

public class Sword : MonoBehaviour {
	
	private PlayerControl player;
	public float turnSpeed = 5;
	
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerControl> ();
	}

	void Update ()
	{
        // Turns the sword toward the last rush direction; the -90 degree offset suits a sprite
        // drawn pointing up.
        transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, Mathf.Atan2 (player.rushDirection.y, player.rushDirection.x) * 180 / Mathf.PI - 90), turnSpeed * Time.deltaTime);
	}
}
