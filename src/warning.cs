/*
 * Hides its own game object when deactivate is called, dismissing the warning.
 */
using UnityEngine;

public class warning : MonoBehaviour
{
	private void Start()
	{
	}

	public void deactivate()
	{
		base.transform.gameObject.SetActive(false);
	}
}
