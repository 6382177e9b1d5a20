/*
 * Counts down effectDuration from each enable. When the time runs out, it stops this particle
 * system and its children and disables any CFX_Demo_Translate on the object, so a looping effect
 * stops after a fixed time.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {

	public float effectDuration = 2.5f;
	private float timeLeft;

	void OnEnable() {
		timeLeft = effectDuration;
	}

	void Update() {
		if (timeLeft > 0) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0) {
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate demoTrans = gameObject.GetComponent<CFX_Demo_Translate>();
				if (demoTrans != null) {
					demoTrans.enabled = false;
				}
			}
		}
	}
}
