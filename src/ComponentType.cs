namespace _490final
{
    /// <summary>
    /// Enum for storage and indication of what creature or component is being selected.
    /// </summary>
    public enum ComponentType
    {
        /// <summary>
        /// none is the default, standing for no component.
        /// </summary>
        none,
        ramp,
        rampHorizontal,
        rampVertical,
        rampIncreasing,
        rampDecreasing,
        rampWood,
        rampMetal,
        fan,
        repulsor,
        bumper,
        directionalBumper,
        lifter,
        cannon
    }
}
