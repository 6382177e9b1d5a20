/*
 * Component whose Start and Update are both empty, so it does no work at runtime.
 */
using UnityEngine;

public class ChangeCharacter : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
