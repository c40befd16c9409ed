namespace LordeRio
{
    /// <summary>
    /// The option menu of an item with options in up to six levels (colour, size, ...): the name
    /// of each level's menu, "" where the item has no such level.
    /// </summary>
    public class _itemSearchLevelMenuControl
    {
        public string _option = "";
        public string _option2 = "";
        public string _option3 = "";
        public string _option4 = "";
        public string _option5 = "";
        public string _option6 = "";
    }
}
