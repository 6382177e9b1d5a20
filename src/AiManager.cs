/*
 * Spawns NumberTime AI prefabs at every spawn point, for example three points times two gives six.
 * A missing key reads as 0 and spawns none.
 */
using UnityEngine;

public class AiManager : MonoBehaviour {

    public GameObject[] playAiGroup;

    public GameObject aiprefab;

    private int aiCountPerPoint;

    private void Start()
    {
        aiCountPerPoint = PlayerPrefs.GetInt("NumberTime");
        Init();
    }

    public void Init()
    {
        foreach(var item in playAiGroup)
        {
            for (int i = 0; i < aiCountPerPoint; i++) {
                GameObject g = Instantiate(aiprefab);
                g.transform.position = item.transform.position;
            }
        }      
    }
}
