/// <summary>
/// Eases a float in 0..1 with the named EPPZEasing curve.
/// </summary>
public static class EPPZEasingExtensions {
	public static float ValueWithEasingType (this float value, EPPZEasing.EasingType type) {
		return EPPZEasing.EasingForType(type).ValueForInput(value);
	}
}
