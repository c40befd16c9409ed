namespace QUAVETRAAPInfo
{
    /// <summary>How _process._createQuery limits the documents and payments of a balance.</summary>
    public enum _apArConditionEnum
    {
        /// <summary>The balance at a date: documents and payments dated up to it.</summary>
        _byDateTime
    }
}
