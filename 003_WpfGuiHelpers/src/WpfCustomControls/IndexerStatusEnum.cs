namespace WpfCustomControls
{
    /// <summary>
    /// Result of parsing the index text of an IndexerControl: valid, or the first rule it breaks.
    /// </summary>
    public enum IndexerStatusEnum
    {
        Valid,
        InvalidCharacters,
        InvalidIndexOrder,
        InvalidOutOfRange,
        InvalidRepeatedIndex
    }
}
