/*
 * Contract with two members: LoadPromotion takes an InventoryPromotion, and ProcessSaleItem takes
 * no arguments.
 */
namespace NorreRel
{
    using MyLib;

    public interface IPromotionSale
    {

        void ProcessSaleItem();

        void LoadPromotion(InventoryPromotion p);
    }
}
