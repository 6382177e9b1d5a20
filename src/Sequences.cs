/*
 * Builds a looped sequence: the target rises while rotating, then squashes on Y, while an X move
 * spans the whole run; four yoyo loops play it forward and back.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sequence examples
/// </summary>
public class Sequences : MonoBehaviour {
	
	public Transform target;
	
	void Start () {
		// Always create a Sequence by using DOTween.Sequence
		Sequence s = DOTween.Sequence();
		// You then add animations / other Sequences to it
		s.Append(target.DOMoveY(2, 1));
		s.Join(target.DORotate(new Vector3(0, 135, 0), 1));
		s.Append(target.DOScaleY(0.2f, 1));
		// Duration is 2 at this point, because the joined rotation runs alongside the first move.
		s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());

		s.SetLoops(4,LoopType.Yoyo);
	}
}
