/*
 * Breath-hold meter for the sniper view. Holding Left Shift while aimed fills progress by one per
 * second up to breadTime and plays a heartbeat. Releasing Shift, leaving aim or reaching the limit
 * switches to Charging, which drains progress at 0.7 per second back to Ready.
 */
using UnityEngine;

public class KeepBread : MonoBehaviour {
	
	public AudioSource heartAudioSource;
	public int breadTime = 5;
	
	float progress;
	Vector2 size;
	Vector2 pos;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	/// <summary>
	/// Static, so every instance shares one state and other classes can read it without a
	/// reference.
	/// </summary>
	public static KeepBreadState state;

	void Start () {
		size=new Vector2(100,20);
		pos=new Vector2(Screen.width-size.x* 2,Screen.height-size.y*2);
	}

	void Update () {
		if(SniperView.aimState == AimState.Aimed){
			if (Input.GetKey(KeyCode.LeftShift)){
				// Holding Shift during Charging does nothing; a new hold waits until the meter
				// drains fully, about 7.1 seconds from a full 5.
				if(state==KeepBreadState.Ready)
				{
					state=KeepBreadState.Keeping;
					
				}
				if(state==KeepBreadState.Keeping) { 
					KeepingBread();
				}	
			}
			else 
			{
				if(state==KeepBreadState.Keeping)
				{
					state=KeepBreadState.Charging;
				}
				
			}
		}
		else 
		{
			if(state==KeepBreadState.Keeping)
			{
				state=KeepBreadState.Charging;
			}
		}
		if(state==KeepBreadState.Charging)
		{
			ChargingBread();
		}
	}
	
	void KeepingBread()
	{
		if(progress<breadTime)
		{
			progress+=(Time.deltaTime);
			playHeartBeat();
		}
		else 
		{
			state=KeepBreadState.Charging;
		}
	}
	void ChargingBread()
	{
		if(progress>0)
		{
			progress-=(Time.deltaTime*0.7f);
			stopHeartBeat();
		}
		else 
		{
			state=KeepBreadState.Ready;
		}
		
	}
	
	void playHeartBeat()
	{
		if(!heartAudioSource.isPlaying)
		{
			heartAudioSource.Play();
		}
	}
	
	void stopHeartBeat()
	{
		if(heartAudioSource.isPlaying)
		{
			heartAudioSource.Stop();
		}
	}
	
	void OnGUI()
	{
		if(state != KeepBreadState.Ready)
		{
			GUI.DrawTexture(new Rect(pos.x,pos.y,size.x,size.y),progressBarEmpty);
			GUI.DrawTexture(new Rect(pos.x,pos.y,size.x*(progress/breadTime),size.y),progressBarFull);
		}
	}

}
