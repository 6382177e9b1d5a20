/*
 * When its scene starts, it resets the static kill count and sets the target frame rate to 60.
 */
using UnityEngine;

public class PDGlobal : MonoBehaviour
{
	public static int KillsNumber;

	private void Start()
	{
		KillsNumber = 0;
		Application.targetFrameRate = 60;
	}

	private void Update()
	{
	}
}
