namespace NorreRel
{
    using MyLib;
    using _g = NorreRel._g;

    /// <summary>
    /// Sale items are processed against the promotion passed in through LoadPromotion.
    /// </summary>
    public interface IPromotionSale
    {

        void ProcessSaleItem();

        void LoadPromotion(InventoryPromotion p);
    }
}
