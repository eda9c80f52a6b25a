/*
 * A visual trigger that only supplies its own editor color.
 */
using UnityEngine;

namespace Solmevex {
public class Trigger_Push : Internal_Trigger_Visual {

	public override Color editorColor {
		get {
			return new Color(1, 0, 69f / 255f, 1);
		}
	}
}
}
