/*
 * Plays a chosen animation on the player character on each trigger change. It takes control away
 * first and, optionally, hands control back once the animation finishes. Enum member names double
 * as animator state names through ToString.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Solmevex
{
	public class Actor_Solmevex_Anim : Actor {
		public enum SolmevexAnim {
			AmplifierInteract,
			Jump,
			StandUp,
			SitDown,
			Lift,
			Dance1,
			Dance2,
			Dance4,
			Dance5,
			Dance6,
			Dance7,
			Dance8,
			WalkAndFall,
			ShakeHead,
			LookUp,
			Drummer,
			Mirror1,
			Mirror2,
			HandWaving,
			Binoculars,
			FallAndGetUp,
			Depressed
		}
		
		public Actor_Solmevex_Anim.SolmevexAnim solmevexAnimation;
		
		private Animator solmevexAnimator;
		
		public bool giveBackControlAfterAnim = true;
		
		protected override void OnStart ()
		{
			base.OnStart ();
			// Cached here, so the shared movement controller must already exist when this actor
			// starts.
			this.solmevexAnimator = Controls_CharacterMovement.shared.characterAnimator;
		}
		
		public override void OnTriggerChange (Internal_Trigger trigger)
		{
			base.OnTriggerChange (trigger);
			Controls_CharacterMovement.shared.TakeAwayControl ();
			Controls_CharacterMovement.shared.isCustomAnim = true;
			this.solmevexAnimator.CrossFade (this.solmevexAnimation.ToString (), 0.1f);
			if (this.giveBackControlAfterAnim) {
				base.StartCoroutine (this.GiveBackControlAfterAnim ());
			}
		}
		
		/// <summary>
		/// Waits in two phases. It first waits until layer 0 enters the state, because the
		/// cross-fade needs frames to begin. It then waits until layer 0 leaves the state. Checking
		/// only the second loop would return immediately, before the animation had started.
		/// </summary>
		private IEnumerator GiveBackControlAfterAnim ()
		{
			while (!this.solmevexAnimator.GetCurrentAnimatorStateInfo (0).IsName (this.solmevexAnimation.ToString ())) {
				yield return null;
			}
			while (this.solmevexAnimator.GetCurrentAnimatorStateInfo (0).IsName (this.solmevexAnimation.ToString ())) {
				yield return null;
			}
			Controls_CharacterMovement.shared.isCustomAnim = false;
			Controls_CharacterMovement.shared.GiveBackControl ();
		}
	}
}
