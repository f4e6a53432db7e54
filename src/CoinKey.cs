/*
 * Drives a HUD showing star and key counts, writing static counts set by other code into child
 * Text elements on each physics step. A change in starCount pulses child 1 up to 1.2 scale and
 * back. A change in PlayerStatus.bonusP rewrites the x/5 label and, after half a second, stretches
 * child 4 and then returns it.
 */
using UnityEngine; 
using UnityEngine.UI; 
 
public class CoinKey : MonoBehaviour 
{ 
	public static int starCount,keyCount; 
	private Text starText,keyText; 
	 
	private int starTemp; 
	 
	private int bonusTemp; 
	 
	void Start () 
	{ 
			starText = transform.GetChild(2).GetComponent<Text>(); 
			keyText = transform.GetChild(3).GetComponent<Text>(); 
			transform.GetChild(5).GetComponent<Text>().text = PlayerStatus.bonusP+"/5"; 
			// Both counts are static, so each new HUD resets them for every reader.
			starCount = 0; 
			keyCount = 0; 
	} 
		
	void FixedUpdate () 
	{ 
			if(starTemp != starCount) {
					iTween.ScaleTo(transform.GetChild(1).gameObject,iTween.Hash("scale",Vector3.one*1.2f, "easetype", iTween.EaseType.spring, "time",0.1f)); 
					iTween.ScaleTo(transform.GetChild(1).gameObject,iTween.Hash("scale",Vector3.one*1f, "easetype", iTween.EaseType.spring, "time",0.1f,"delay",0.1f));
				 starTemp = starCount; 
			 } 
					
			if(bonusTemp != PlayerStatus.bonusP){ 
					transform.GetChild(5).GetComponent<Text>().text = PlayerStatus.bonusP+"/5"; 
					 
					iTween.ScaleTo(transform.GetChild(4).gameObject,iTween.Hash("scale",new Vector3(1.88f,0.85f,0.85f), "easetype", iTween.EaseType.spring, "time",0.1f,"delay",0.5f)); 
					iTween.ScaleTo(transform.GetChild(4).gameObject,iTween.Hash("scale",new Vector3(1.38f,0.85f,0.85f), "easetype", iTween.EaseType.spring, "time",0.1f,"delay",0.6f));
					
					bonusTemp = PlayerStatus.bonusP; 
			} 

			 starText.text = "X " + starCount.ToString(); 
			 keyText.text = "X " + keyCount.ToString(); 
	} 
}
