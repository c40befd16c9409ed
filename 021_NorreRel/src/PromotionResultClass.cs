/*
 * Plain holder of public fields for one promotion result (code, name, item, count, quantity,
 * price, discount, amount, drink type, no-discount and no-point amounts), with no behaviour.
 */
namespace NorreRel
{
    public class PromotionResultClass
    {
        public string _promotionCode = "";
        public string _promotionName = "";
        public string _itemCode = "";
        public decimal _count = 0;
        public decimal _qty = 0;
        public decimal _price = 0;
        public decimal _discount = 0;
        public decimal _amount = 0;
        public int _drink_type = 0;
        public decimal _no_discount_amount = 0;
        public decimal _noPointAmount = 0;
    }
}
