/*
 * Plain property bag for one transfer filter; it holds data only and has no behaviour.
 */
namespace NorreRel.DataTransfer
{
    public class DataTransferFilter
    {
        public string LabelName { get; set; }
        public string SearchName { get; set; }
        public string SearchSelectedValueFieldName { get; set; }
        public string FilterValue { get; set; }
        public string FilterFieldName { get; set; }
    }
}
