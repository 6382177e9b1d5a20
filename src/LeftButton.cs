/*
 * Once IXMEDEXFirstGame is saved as nonzero, a click steps IXMEDEXGlobal down and briefly flashes the
 * sprite.
 */
using UnityEngine;
using System.Collections;

public class LeftButton : MonoBehaviour
{
	public Color Clr;
	public Color Clrnrml;
	
	void OnMouseDown()
	{
		if(PlayerPrefs.GetInt("IXMEDEXFirstGame", 0) != 0){
			Camera.main.GetComponent<IXMEDEXGlobal>().LeftButtonMinus();
			StartCoroutine("clignote");
		}
	}
	
	IEnumerator clignote()
	{
		GetComponent<SpriteRenderer>().color = Clr;
		// The wait uses real time, so the flash still ends when timeScale is zero.
		yield return new WaitForSecondsRealtime(0.1f);
		GetComponent<SpriteRenderer>().color = Clrnrml;
	}
}
