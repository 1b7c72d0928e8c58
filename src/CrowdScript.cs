/*
 * Animates a crowd by stepping a vertical texture offset through sprite rows on a
 * self-rescheduling Invoke loop. The idle crowd sweeps rows 1 to 6 back and forth, and cheering
 * sweeps rows 10 to 15. Cheer turns on cheering for a set time, Crowds toggles cheering and
 * restarts the loop, and Chains stops the loop at row 0.
 */
using UnityEngine;

public class CrowdScript : MonoBehaviour {
	
	public Material crowdsMaterial;
	
	/// <summary>
	/// Number of rows in the crowd texture; row n sits at offset n / frameCount.
	/// </summary>
	public float frameCount = 16;
 
	int frame = 2;
	
	bool state = true;
	
	float timer = 0.1f;
 
	bool cheer = false;
	bool direct = false;
	
	void Start () 
	{
		Anim();
	}
	
	/// <summary>
	/// Calling again cancels the pending EndCheer, so the cheer lasts "time" seconds from the
	/// latest call.
	/// </summary>
	public
	void Cheer(float time)
	{
        cheer = true;
		CancelInvoke("EndCheer");
		Invoke("EndCheer",time);	
	}
	
	void EndCheer()
	{
		cheer = false;
	}
	
	/// <summary>
	/// Steps one row and schedules itself again after "timer" seconds. Once state is false the
	/// chain stops, because nothing is rescheduled.
	/// </summary>
	void Anim()
	{
		if(state)
		{
			if(direct)
				frame += 1;
			else
				frame -= 1;
			
			if(!cheer)
			{
				if(direct)
				{
					if(frame >= 6)
					direct = false;
				}
				else
				{
					if(frame <= 1)
					direct = true;	
				}
			}
			else
			{
				if(direct)
				{
					if(frame >= 15)
					direct = false;
				}
				else
				{
					if(frame <= 10)
					direct = true;	
				}
			}
			
			
			// For example, row 4 with 16 rows gives an offset of 0.25.
			float px = 1.0f/frameCount*frame;
			
			crowdsMaterial.SetTextureOffset("_MainTex",new Vector2(0,px));
			Invoke("Anim",timer);
		}
	}
	
	
	void Chains()
	{
		state = false;
		crowdsMaterial.SetTextureOffset("_MainTex",new Vector2(0,0));
	}
	
	void Crowds()
	{
		if(cheer == false)
		{
			cheer = true;
			direct = true;
			timer = 0.1f;
		}
		else
		{
			cheer = false;
			direct = false;
			timer = 0.1f;
		}
		
		// The loop is restarted only when it was stopped, so a running Anim chain is never
		// doubled.
		if(state == false)
		{
			state = true;
			Invoke("Anim",timer);
		}

	}
}
