/*
 * Loads the scene whose build index is saved under the levelno preference.
 */
using UnityEngine;

public class loadingevent : MonoBehaviour
{
	public void levelload()
	{
		Application.LoadLevel(PlayerPrefs.GetInt("levelno"));
	}
}
