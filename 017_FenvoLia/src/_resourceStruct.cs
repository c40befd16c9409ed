namespace FenvoLia
{
    /// <summary>One resource entry made from a menu: its code (the menu's Name), first-language text and length.</summary>
    public struct _resourceStruct
    {
        public string Code;
        public string Name1;
        public int Length;
    }
}
