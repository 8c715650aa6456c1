/*
 * Forces the chosen local position, rotation and scale, each gated by its own flag. This happens
 * once at Start, or every frame when useSuperFixed is set, which overrides any other movement.
 */
using UnityEngine;

public class FixedTransform : MonoBehaviour {
	public bool useSuperFixed;
	public bool usePositionFixed;
	public float positionX;
	public float positionY;
	public float positionZ;
	public bool useRotationFixed;
	public float rotationX;
	public float rotationY;
	public float rotationZ;
	public bool useScaleFixed;
	/// <summary>
	/// Scale defaults to 1, so turning on useScaleFixed without editing gives unit scale instead of
	/// zero.
	/// </summary>
	public float scaleX = 1;
	public float scaleY = 1;
	public float scaleZ = 1;
	
	private void Start () {
		if(!useSuperFixed){
			if(usePositionFixed){
				transform.localPosition = new Vector3(positionX,positionY,positionZ);
			}
			if(useRotationFixed){
				// Angles are Euler degrees.
				transform.localRotation = Quaternion.Euler(rotationX,rotationY,rotationZ);
			}
			if(useScaleFixed){
				transform.localScale = new Vector3(scaleX,scaleY,scaleZ);   
			}
		}
	}

	private void Update () {
		if(useSuperFixed){
			if(usePositionFixed){
				transform.localPosition = new Vector3(positionX,positionY,positionZ);
			}
			if(useRotationFixed){
				transform.localRotation = Quaternion.Euler(rotationX,rotationY,rotationZ);
			}
			if(useScaleFixed){
				transform.localScale = new Vector3(scaleX,scaleY,scaleZ);   
			}
		}
	}
}
