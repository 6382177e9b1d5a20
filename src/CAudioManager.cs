/*
 * Keeps its own game object alive across scene loads by marking it DontDestroyOnLoad in Start.
 */
using UnityEngine;

public class CAudioManager : MonoBehaviour
{
	private void Start()
	{
		Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
	}
}
