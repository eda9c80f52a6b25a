/*
 * Checks that an Actor listing a Trigger stays off while a collider is outside the trigger volume,
 * then turns on, reaches full completion and rests one unit higher after the collider moves
 * inside.
 */
using Solmevex;
using UnityEngine;
using Xunit;

public class TriggerTests {
	[Fact]
	public void ColliderEnteringTheVolumeTurnsTheActorOn () {
		Trigger trigger = null; Actor actor = null; GameObject hero = null;
		Play.Scene(() => {
			trigger = Play.Cube("Plate", Vector3.zero, Vector3.one).AddComponent<Trigger>();
			trigger.GetComponent<Collider>().isTrigger = true;
			// ~0 sets every bit, so colliders on any layer count.
			trigger.collisionMasking.layerMask = ~0;
			actor = Play.Add<Actor>("Door");
			actor.visuals.visualObject = actor.gameObject;
			actor.activation.triggers = new Internal_Trigger[] { trigger };
			hero = Play.Cube("Hero", new Vector3(5, 0, 0), Vector3.one);
		});
		// Hero starts at x=5, outside the unit cube at the origin.
		Host.Frames(2);
		Assert.False(actor.activation.isActive);
		hero.transform.position = Vector3.zero;
		Host.Frames(30);
		Assert.True(actor.activation.isActive);
		Assert.Equal(1f, actor.activation.completion);
		Assert.Equal(new Vector3(0, 1, 0), actor.transform.position);
	}
}
