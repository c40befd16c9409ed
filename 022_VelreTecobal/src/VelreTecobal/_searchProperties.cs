namespace VelreTecobal
{
    /// <summary>Settings of a search box of the item grid (nothing read from it yet).</summary>
    public class _searchProperties
    {
    }
}
