/*
 * Decides whether a sale item falls under a promotion. LoadPromotion stores the
 * InventoryPromotion, and IsContainItem reads its conditions, so LoadPromotion must be called
 * first.
 */
using System;

namespace NorreRel
{
    public class PromotionSaleXAmountFreeProduct : IPromotionSale
    {
        InventoryPromotion promotion;

        public PromotionSaleXAmountFreeProduct()
        {
        }

        public void LoadPromotion(InventoryPromotion p)
        {
            promotion = p;
        }

        public void ProcessSaleItem()
        {
        }

        /// <summary>
        /// Checks for an exact, case-sensitive item-code match first, then for the 9999 group; no
        /// other group number makes an item qualify here.
        /// </summary>
        public bool IsContainItem(ProductItem item)
        {
            bool retBool = false;

            if (promotion.Conditions != null)
            {
                if (promotion.Conditions.FindIndex(x => x.ItemCode.Equals(item._itemCode)) != -1)
                {
                    return true;
                }
            }

            // A group condition numbered 9999 makes every item qualify, whatever its code.
            if (promotion.GroupConditions != null && promotion.GroupConditions.FindIndex(g => g.GroupNumber == 9999) != -1)
            {
                return true;
            }

            return retBool;
        }
    }
}
