/*
 * Drives a traffic car toward the current checkpoint of a looping route, and brakes when an object
 * tagged Collider lies within 25 units ahead. Each Update presses the body down and reads the
 * target from target[waypoint]. It then casts a forward ray and calls move, either to steer and
 * advance or to brake. Entering a trigger hides the checkpoint just reached and shows the next
 * one.
 */
using UnityEngine;

public class waypoints : MonoBehaviour
{
	public int waypoint;

	public Transform[] target;

	public float speed = 2f;

	public Transform[] wheelCollders;

	public Transform[] tyres;

	public float brake;

	public Quaternion rotation;

	public Transform temp;

	private RaycastHit hit;

	public Vector3 fwd;

	public Vector3 centreOfmass;

	private Vector3 forRay;

	private Vector3 forward;

	private void move(bool move)
	{
		if (move)
		{
			this.forward = base.transform.TransformDirection(Vector3.forward);
			this.rotation = Quaternion.LookRotation(this.temp.position - base.transform.position);
			// A Slerp factor of Time.deltaTime * 2 turns only part of the way each frame, so the
			// car swings gradually toward the checkpoint.
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, this.rotation, Time.deltaTime * 2f);
			// Moves a fixed 0.2 units along the facing each frame, so travel speed scales with
			// frame rate.
			base.transform.position = base.transform.position + this.forward * 0.2f;
			foreach (Transform tyre in this.tyres)
			{
				tyre.Rotate(3.05f, 0f, 0f);
			}
			foreach (Transform wheel in this.wheelCollders)
			{
				wheel.GetComponent<WheelCollider>().brakeTorque = 0f;
			}
		}
		else
		{
			// Brake torque scales with mass: a 1000 kg body gets 30 on each of the four wheels.
			this.brake = base.rigidbody.mass * 0.03f;
			this.wheelCollders[0].GetComponent<WheelCollider>().brakeTorque = this.brake;
			this.wheelCollders[1].GetComponent<WheelCollider>().brakeTorque = this.brake;
			this.wheelCollders[2].GetComponent<WheelCollider>().brakeTorque = this.brake;
			this.wheelCollders[3].GetComponent<WheelCollider>().brakeTorque = this.brake;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		this.target[this.waypoint].gameObject.SetActive(false);
		this.waypoint++;
		// Resetting to zero after the last checkpoint keeps the index inside target and makes the
		// route loop.
		if (this.waypoint == this.target.Length)
		{
			this.waypoint = 0;
		}
		this.target[this.waypoint].gameObject.SetActive(true);
	}

	private void Start()
	{
		base.transform.tag = "traffic";
		base.rigidbody.centerOfMass = this.centreOfmass;
	}

	private void Update()
	{
		base.rigidbody.AddForce(30000f * -Vector3.up);
		this.fwd = base.transform.TransformDirection(Vector3.forward);
		this.temp = this.target[this.waypoint];
		if (!Physics.Raycast(base.transform.position, this.fwd, out this.hit, 25f))
		{
			this.move(true);
		}
		else
		{
			Debug.DrawRay(base.transform.position, this.hit.point - base.transform.position, Color.red);
			if (this.hit.collider.tag != "Collider")
			{
				this.move(true);
			}
			else
			{
				this.move(false);
			}
		}
	}
}
