using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one-shot actions and blocks walk, run, pickup and trigger requests until the action's
/// delay has passed.
/// </summary>
public class AnimationBehaviour : MonoBehaviour {

	Animator animator;
    bool isAction = false;
	int state = -1;
	int actionsRunning = 0;

	void Awake()
	{
	    animator = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnWalk()
	{
        if(isAction)
            return;
		animator.SetFloat("Speed" , 10.0f);
	}

	public void OnReload()
	{
		// Reload and death skip the isAction check, so they can interrupt a running action.
		state = 8;
		StartCoroutine(ActionDelay(0.5f));		
	}

	public void OnRun()
	{
        if(isAction)
            return;
		animator.SetBool("IsRunFromWalk" , true);
	}

	public void OnPickUp()
	{
		if(isAction)
            return;

		state = 3;
		animator.SetBool("IsPickup" , true);
		StartCoroutine(ActionDelay(1.5f));
	}

	public void OnTriggered()
	{
        if(isAction)
            return;
		
		state = 6;
		animator.SetBool("IsTriggered" , true);
		StartCoroutine(ActionDelay(2.0f));
	}

	public void OnIdle()
	{


	}

	public void OnDeath()
	{
		animator.SetBool("IsDead" , true);
		state = 7;
		StartCoroutine(ActionDelay(0.5f));
	}

	/// <summary>
	/// Sets isAction until every running delay has passed, and after its own delay clears the flag
	/// its action raised; for death and reload it sets a flag true instead of clearing one.
	/// </summary>
	IEnumerator ActionDelay(float delay)
	{
		int action = state;
        isAction = true;
		actionsRunning++;
		yield return new WaitForSeconds(delay);

		switch(action)
		{
			case 0 ://walk
				break;
			case 1 ://run
				break;
			case 2 ://idle
				break;
			case 3 ://pickup
				animator.SetBool("IsPickup" , false);
				break;
			case 4 ://crouch
				break;
			case 5 ://fired
				break;
			case 6 ://triggered
				animator.SetBool("IsTriggered" , false);
				break;
			case 7 ://death
				animator.SetBool("IsDead" , true);
				break;
			case 8 ://ReloadTrigger
				animator.SetBool("ReloadTrigger" , true);
				break;
			default :
				break;
		}

        

        isAction = --actionsRunning > 0;

	}
}
