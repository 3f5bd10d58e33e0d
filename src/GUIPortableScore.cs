/*
 * Spawns floating score pop-ups: ShowPortableScore clones the portableScore GUIText at screen
 * centre, colours it green or red, multiplies the score by the distance value and lets
 * AnimateGuiScore drift it upward while fading it in until it is destroyed after two seconds. For
 * any distance other than Near a second clone shows a cyan multiplier badge for 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class GUIPortableScore : MonoBehaviour {
	public GUIText portableScore;
	public float speed;
	
	private static GUIPortableScore _main;
	public static GUIPortableScore INSTANCE {
		get {
			return _main;
		}
	}
	
	
	void Awake(){		
		_main = this;
	}
	
	void Start () {
	}
	
	public void ShowPortableScore(int score, bool isPositive, HumanDistanceType distance){
		
		// GUIText positions are viewport coordinates, so 0.5, 0.5 is the screen centre.
		Vector3 targetPosition = new Vector3(0.5f, 0.5f, 1.0f);
		GUIText scoreGuiText = (GUIText)Instantiate(portableScore, targetPosition, Quaternion.identity);
		if(isPositive){
			scoreGuiText.color = Color.green;
		}else{
			scoreGuiText.color = Color.red;
		}
		score *= (int)distance;
		scoreGuiText.text = score.ToString();
		scoreGuiText.enabled = true;
		
		
		Destroy(scoreGuiText.gameObject, 2);
		StartCoroutine(AnimateGuiScore(scoreGuiText));
		
		if(distance != HumanDistanceType.Near){
			Vector3 badgePosition = new Vector3(0.4f, 0.6f, 1.0f);
			GUIText badgeGuiText = (GUIText)Instantiate(portableScore, badgePosition, Quaternion.identity);
			badgeGuiText.enabled = true;
			
			Destroy(badgeGuiText.gameObject, 1.5f);
			StartCoroutine(ShowMoreScoreIcon(badgeGuiText, distance));
		}
				
	}
	
	IEnumerator AnimateGuiScore(GUIText guiText){
		float alpha = 0;
		// The loop ends once the destroyed text compares equal to null; at 60 frames a second the
		// alpha gains 0.009 a frame and reaches about 1 after roughly 111 frames, near the
		// two-second lifetime.
		while(guiText != null){
			float amtToMove = speed * Time.deltaTime;
			guiText.transform.Translate(Vector3.up * amtToMove);		
			
			alpha += 0.009f;
			guiText.color = new Color(guiText.color.r, guiText.color.g, guiText.color.b, alpha);
			yield return 0;
		}		
	}
	
	IEnumerator ShowMoreScoreIcon(GUIText guiText, HumanDistanceType distance){
		if(distance == HumanDistanceType.Normal){
			guiText.text = "2x";
		}else if(distance == HumanDistanceType.Far){
			guiText.text = "3x";
		}
		guiText.fontSize = 40;
		guiText.color = Color.cyan;
		
		float alpha = 0;
		while(guiText != null){
			alpha += 0.01f;
			guiText.color = new Color(guiText.color.r, guiText.color.g, guiText.color.b, alpha);
			yield return 0;
		}
		
		yield return new WaitForSeconds(1f);
	}
}
