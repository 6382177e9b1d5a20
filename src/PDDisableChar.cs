/*
 * Each frame, this mesh is shown only if its parent's name equals the saved CurrentChar number.
 * For the shown character it also toggles the shared lock panel according to the parent's
 * PlayerLock.
 */
using UnityEngine;

public class PDDisableChar : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (base.gameObject.transform.parent.gameObject.name != PlayerPrefs.GetInt("CurrentChar", 1).ToString())
        {
            GetComponent<SkinnedMeshRenderer>().enabled = false;
        }
        else
        {
            if (base.gameObject.transform.parent.gameObject.GetComponent<PlayerLock>().isLock)
            {
                // LockManager's Awake must already have set WLock, and the parent must carry a
                // PlayerLock.
                LockManager.WLock.GetComponent<WLock>().SetShow();
            }
            else
            {
                LockManager.WLock.GetComponent<WLock>().SetHide();
            }
            GetComponent<SkinnedMeshRenderer>().enabled = true;
        }
    }
}
