/*
 * For the first ten starts, counted in PlayerPrefs, types toWrite into the label one character
 * every 0.1 seconds after a 3-second delay, then clears the label 10 seconds later.
 */
using UnityEngine;

public class TipWheaterController : MonoBehaviour {
	public UILabel label;
	private int indice=0;
	public string toWrite =  string.Empty;
	
	void Start () 
	{

		int startCount = PlayerPrefs.GetInt("LABEL_WRITE");

		if(startCount < 10)
		{
			InvokeRepeating("putChars", 3.0f,0.1f );
			PlayerPrefs.SetInt("LABEL_WRITE", startCount+1);
		}
	}
	
	void putChars()
	{
		if(indice < toWrite.Length)
			label.text = label.text + toWrite[indice];
		indice = indice+1;
		// With an empty toWrite, the first tick already stops the repeat and schedules the clear.
		if(indice >= toWrite.Length)
		{
			CancelInvoke("putChars");
			Invoke("eraseThisText",10.0f);
		}
	}
	
	void eraseThisText()
	{
		label.text = string.Empty;
	}
}
