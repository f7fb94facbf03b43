/*
 * Shows skid marks and smoke, and loops a brake sound, while the wheel slips sideways.
 */
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
	public WheelCollider wheelcollider;

	public GameObject skidobjects;

	public GameObject SkidSmokes;

	private RaycastHit hit;

	private Vector3 colliderCenter;

	private WheelHit whit;

	private AudioSource source;

	public AudioClip brake;

	private bool tostop;

	private void Start()
	{
		this.source = base.transform.gameObject.AddComponent<AudioSource>();
		this.source.clip = this.brake;
		this.source.loop = true;
		this.source.rolloffMode = AudioRolloffMode.Logarithmic;
	}

	private void Update()
	{
		this.wheelcollider.GetGroundHit(out this.whit);
		// Effects turn off only when sideways slip is at most 0.8 and forward slip is at most
		// 0.85. Forward slip alone never turns them on.
		if (Mathf.Abs(this.whit.sidewaysSlip) <= 0.8f)
		{
			if (Mathf.Abs(this.whit.forwardSlip) <= 0.85f)
			{
				this.skidobjects.SetActive(false);
				this.SkidSmokes.SetActive(false);
				this.tostop = true;
				this.source.audio.Stop();
			}
		}
		else
		{
			this.skidobjects.SetActive(true);
			this.SkidSmokes.SetActive(true);
			// tostop lets Play run once per skid instead of restarting the looping clip every
			// frame. It starts false, so a calm frame must come first.
			if (this.tostop)
			{
				base.audio.Play();
				this.tostop = false;
			}
		}
	}
}
