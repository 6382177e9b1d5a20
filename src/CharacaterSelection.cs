using System.Collections.Generic;
using UnityEngine;

public class CharacaterSelection : MonoBehaviour
{
    public List<Sprite> UpBody;
    public List<Sprite> UpLeg;
    public List<Sprite> DownLeg;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
