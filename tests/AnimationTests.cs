/*
 * Drives one AnimationBehaviour on a bare object through timed calls and reads the Animator
 * parameters it sets, to check which actions hold off or override others.
 */
using UnityEngine;
using Xunit;

public class AnimationTests : Play {

	[Fact]
	public void PickupBlocksWalkUntilItsDelayEndsAndReloadAndDeathInterrupt () {
		GameObject man = new GameObject("Man");
		Animator animator = man.AddComponent<Animator>();
		AnimationBehaviour actions = man.AddComponent<AnimationBehaviour>();
		actions.OnPickUp();
		// At 1.4 s into the pickup a walk is still refused, so IsPickup stays set and Speed stays
		// 0; by 1.6 s the walk takes effect with Speed 10.
		Wait(1.4f);
		actions.OnWalk();
		Assert.True(animator.GetBool("IsPickup"));
		Assert.Equal(0f, animator.GetFloat("Speed"));
		Wait(0.2f);
		actions.OnWalk();
		Assert.False(animator.GetBool("IsPickup"));
		Assert.Equal(10f, animator.GetFloat("Speed"));

		actions.OnTriggered();
		actions.OnReload();
		// While triggered, a reload still blocks running 0.6 s later; by 2.1 s IsTriggered has
		// cleared and running sets IsRunFromWalk.
		Wait(0.6f);
		actions.OnRun();
		Assert.False(animator.GetBool("IsRunFromWalk"));
		Wait(1.5f);
		Assert.False(animator.GetBool("IsTriggered"));
		actions.OnRun();
		Assert.True(animator.GetBool("IsRunFromWalk"));

		actions.OnTriggered();
		// Death is expected to apply even while triggered.
		actions.OnDeath();
		Assert.True(animator.GetBool("IsDead"));
	}
}
