namespace CommonEngine
{
    public enum CustomTextMode
    {
        AsItIs,
        FirstCapital,
        EveryFirstCapital,
        ToLower,
        ToUpper
    }
}
