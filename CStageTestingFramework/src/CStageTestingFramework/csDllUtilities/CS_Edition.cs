namespace CStageTestingFramework.csDllUtilities
{
    /// <summary>
    ///     AJCC edition.
    /// </summary>
    public enum CS_Edition : int
    {
        /// <summary>
        /// The numeric values determine which edition is selected, so the existing values must not
        /// be renumbered.
        /// </summary>
        Edition_6th = 0,
        Edition_7th = 1,
    }
}
