namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible types of Behavior attributes that canned animation properties have.
	/// </summary>
	public enum BehaviorAttributeType
	{
		/// <summary>
		/// None is zero and stands for a default, unset attribute.
		/// </summary>
		None,
		Style,
		Type,
		SecondsPerLoop,
		Offset,
		Delay,
		Duration,
		CharacterOrder,
		Tension,
		Bounciness,
		Movement,
		Loops,
		LoopTime,
		RenderType,
		PerCharOrderType,
		Alignment,
		Velocity,
		/// <summary>
		/// Marks a row that edits a named effect parameter rather than an attribute.
		/// </summary>
		TypeCount,
		BehaviorAttributeNone,
		BehaviorAttributeFrame,
		BehaviorAttributeMs,
		BehaviorAttributeSeconds,
		BehaviorAttributePitch,
		BehaviorAttributeSpeed,
		BehaviorAttributePercent,
		BehaviorAttributeArbitraryDuration,
		BehaviorAttributeDurationPercent,
		BehaviorAttributeIndex,
		BehaviorAttributeBool,
		BehaviorAttributeLoopCount,
		BehaviorAttributeAngle
	}
}
