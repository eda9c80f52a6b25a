/*
 * Runs the on AC action list when layout reaches completion exactly 1 and the off list at exactly
 * 0. Values in between run neither.
 */
using UnityEngine;
using AC;

namespace Solmevex
{
	public class Actor_Action_List : Actor {
	
		public AC.ActionList	onActionList;
		public AC.ActionList	offActionList;
		
		protected override void LayoutForCompletion (float completion) {
			base.LayoutForCompletion(completion);
			Debug.Log(name+".LayoutForCompletion("+completion+")");
			if(completion == 1 && onActionList != null) {
				Debug.Log("ON");
				onActionList.Interact();
			}
			if(completion == 0 && offActionList != null) {
				Debug.Log("OFF");
				offActionList.Interact();
			}
		}
		
	}
}
