namespace CommonEngine
{
    /// <summary>
    /// What a rewarded ad ended in.
    /// </summary>
    public enum AdResult
    {
        Finished,
        Skipped,
        Failed
    }
}
