/*
 * On each activation change, applies one action to target: onAction when active and offAction when
 * inactive. Each action is enable, disable, destroy or nothing.
 */
using UnityEngine;

namespace Solmevex
{
	public class Actor_Destroy : Internal_Actor {
		
		public enum Action { Enable, Disable, Destroy, Nothing }
		public GameObject			target;
		public Action				onAction 	= Action.Destroy;
		public Action				offAction 	= Action.Nothing;
		
		protected override void	OnActivationChange(){
			base.OnActivationChange();
			Debug.Log("Actor_Destroy.OnActivationChange() "+activation.isActive);
			if(activation.isActive)
				DoAction(onAction);
			else
				DoAction(offAction);
		}
		
		private void	DoAction(Action action){
			// This also stops here after a Destroy, because a destroyed target compares equal to
			// null.
			if(target == null)
				return;
			if(action == Action.Enable)
				target.SetActive(true);
			if(action == Action.Disable)
				target.SetActive(false);
			if(action == Action.Destroy)
				Destroy(target);
			if(action == Action.Nothing)
				return;
		}
		
		protected override void	LayoutForCompletion(float completion){
			base.LayoutForCompletion(completion);
		}
	}
}
