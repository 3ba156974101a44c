namespace RalneRia
{
    /// <summary>
    /// An unset field of this type defaults to APPLICATION, its zero value.
    /// </summary>
    public enum SConsoleType
    {
        /// <summary>
        /// unity in !UNITY_EDITOR
        /// </summary>
        APPLICATION,

        /// <summary>
        /// unity in UNITY_EDITOR
        /// </summary>
        EDITOR
    }
}
