/*
 * Each enable starts a check of the particle system every half second of scaled time. Once neither
 * it nor its children have live particles, it deactivates the object if OnlyDeactivate is set and
 * destroys it otherwise, then stops checking. A deactivated object restarts the check when
 * re-enabled.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {

	public bool OnlyDeactivate;

	void OnEnable() {
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive() {
		ParticleSystem ps = this.GetComponent<ParticleSystem>();
		
		while(ps != null) {
         yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true)) {
				if(OnlyDeactivate) {
					this.gameObject.SetActive(false);
				} else {
					GameObject.Destroy(this.gameObject);
				}
				break;
			}
		}
	}
}
