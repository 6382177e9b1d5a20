/*
 * Holds a public MyTailSaved count that starts at zero; Start and Update do nothing.
 */
using UnityEngine;

public class HeadBehaviour : MonoBehaviour
{
	public int MyTailSaved = 0;

	void Start()
	{
	}
	
	void Update()
	{
	}
}
