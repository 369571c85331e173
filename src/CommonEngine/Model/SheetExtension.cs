namespace CommonEngine.Model
{
    public enum SheetExtension
    {
        CSV,
        TSV
    }
}
