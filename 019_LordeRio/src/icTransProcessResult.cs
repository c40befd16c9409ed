namespace LordeRio
{
    /// <summary>
    /// Totals of a document as _icTransProcess._vatCalc works them out; the names are the ic_trans
    /// columns they are saved in.
    /// </summary>
    public class icTransProcessResult
    {
        public decimal total_value = 0M;
        public decimal total_discount = 0M;
        public decimal total_before_vat = 0M;
        public decimal total_vat_value = 0M;
        public decimal total_after_vat = 0M;
        public decimal total_except_vat = 0M;
        public decimal total_amount = 0M;
    }
}
