/*
 * Places the wheel mesh on the ground under its WheelCollider each frame by casting a short ray
 * downward.
 */
using UnityEngine;

public class Susupension : MonoBehaviour
{
	private RaycastHit hit;

	private WheelCollider Wheel;

	public Transform WheelMesh;

	private WheelHit wh;

	private Vector3 position;

	private void Start()
	{
		this.Wheel = base.transform.GetComponent<WheelCollider>();
	}

	private void Update()
	{
		if (Physics.Raycast(this.Wheel.transform.position, -this.Wheel.transform.up, out this.hit, 0.4f))
		{
			// On a hit within 0.4 units, the mesh sits 0.4 above the contact point. Otherwise it
			// hangs 0.01 below the collider.
			this.position = this.hit.point + this.Wheel.transform.up * 0.4f;
		}
		else
		{
			this.position = this.Wheel.transform.position - (this.Wheel.transform.up * 0.01f);
		}
		this.WheelMesh.position = this.position;
	}
}
