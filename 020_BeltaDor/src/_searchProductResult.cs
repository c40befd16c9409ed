namespace BeltaDor
{
    /// <summary>What a scan in _posSearchProduct._search gives: the line found (null when none) and whether the caller goes on with it.</summary>
    public class _searchProductResult
    {
        public bool _nextProcess = true;
        public _posClientItemClass productResult = null;
    }
}
