/*
 * Starts two endless yoyo tweens that each move a cube by (-2,2,0) from its start and back, one
 * through DOMove and one through the generic getter and setter.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Basic tween examples
/// </summary>
public class Basics : MonoBehaviour {
    
    public Transform cubeA;
    public Transform cubeB;

    void Start() {
        DOTween.Init(recycleAllByDefault: false, useSafeMode: true, logBehaviour: LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1,LoopType.Yoyo);
        DOTween.To(() => cubeB.position, x=> cubeB.position = x, new Vector3(-2,2,0),1).SetRelative().SetLoops(-1,LoopType.Yoyo);

    }
}
