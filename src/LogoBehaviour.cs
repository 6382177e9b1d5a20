/*
 * Pulses its scale forever: it shrinks to 0.9 over 0.3 s, grows back to 1 over 0.2 s, then
 * restarts the coroutine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class LogoBehaviour : MonoBehaviour
{
	private void Start()
	{
		StartCoroutine("grow");
	}

	private IEnumerator grow()
	{
		base.transform.DOScale(0.9f, 0.3f);
		yield return new WaitForSecondsRealtime(0.3f);
		base.transform.DOScale(1f, 0.2f);
		yield return new WaitForSecondsRealtime(0.2f);
		StartCoroutine("grow");
	}
}
