/*
 * While the time scale is near zero, advances the particle system by unscaled frame time so
 * effects keep playing during pauses.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour {
	private ParticleSystem particle;

	private void Start () {
		particle = GetComponent<ParticleSystem>();
	}
	 
    private void Update () {
		if(Time.timeScale < 0.01f){
        	particle.Simulate(Time.unscaledDeltaTime, true, false);
		}
    }
}
