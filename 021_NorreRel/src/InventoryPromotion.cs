/*
 * Holds one promotion's settings and decides whether it applies to a sale. IsPromotionCanProcess
 * is the combined gate: it checks the date window and the allowed weekdays, then the customer's
 * membership, and finally requires at least one item condition. IsItemContainCondition tells
 * whether a product appears among those conditions. ItemCondition, ItemGroupCondition and
 * PromotionCommand carry only settable properties, with no logic of their own.
 */
using System;
using System.Collections.Generic;

namespace NorreRel
{
    public class InventoryPromotion
    {


            public string PromotionCode
            {
                get;
                set;
            }
            public string PromotionName
            {
                get;
                set;
            }
            public decimal Priority
            {
                get;
                set;
            }
            public int PromotionCase
            {
                get;
                set;
            }
            public int MemberCondition
            {
                get;
                set;
            }
            public bool NoDiscount
            {
                get;
                set;
            }
            public bool NormalPriceOnly
            {
                get;
                set;
            }
            public bool PromotionByDate
            {
                get;
                set;
            }
            public DateTime FromDate
            {
                get;
                set;
            }
            public DateTime ToDate
            {
                get;
                set;
            }
            /// <summary>
            /// Read by IsMatchDateProcess as a set of weekday digits, 0 for Sunday through 6 for
            /// Saturday; an empty string allows every day.
            /// </summary>
            public string LockDay
            {
                get;
                set;
            }
            public List<ItemCondition> Conditions
            {
                get;
                set;
            }
            public List<ItemGroupCondition> GroupConditions
            {
                get;
                set;
            }
            public List<PromotionCommand> Actions
            {
                get;
                set;
            }
            /// <summary>
            /// Linear scan that compares each condition's ItemCode to the product's _itemCode with
            /// String.Equals, which is exact and case-sensitive. A null Conditions list, or a null
            /// ItemCode on any entry it reaches, throws.
            /// </summary>
            public bool IsItemContainCondition(ProductItem item)
            {
                foreach (ItemCondition i in Conditions)
                {
                    if (i.ItemCode.Equals(item._itemCode))
                        return true;
                }
                return false;
            }

            public bool IsMatchDateProcess(DateTime date)
            {
                // With PromotionByDate off, every date passes. Otherwise both bounds are inclusive
                // and include the time of day, so a ToDate at midnight excludes any later time on
                // that same day.
                bool chkDate = !PromotionByDate || (PromotionByDate && (FromDate <= date && ToDate >= date));
                // Monday gives the digit 1, so LockDay "135" passes and "06" fails; a null LockDay
                // throws here.
                bool chkLock = LockDay == "" || LockDay.IndexOf(((int)date.DayOfWeek).ToString()) != -1;
                return chkDate && chkLock;
            }

            public bool ValidatePromotionMember(string memberCode)
            {
                //0 - Any customer (ไม่สนใจว่าเป็มสมาชิก หรือไม่)
                //1 - Only for member. (ต้องเป็นลูกค้าสมาชิก)
                //2 - Only for non-member. (เฉพาะลูกค้าทั่วไป)
                if (MemberCondition == 0 || (MemberCondition == 1 && memberCode.Length > 0) || (MemberCondition == 2 && memberCode.Length == 0))
                    return true;

                return false;
            }

            public bool IsPromotionCanProcess(DateTime date, string memberCode)
            {
                // All three checks are computed before they are combined, so an exception from the
                // date or member check still occurs even when Conditions is empty.
                bool chkDate = IsMatchDateProcess(date);
                bool chkMember = ValidatePromotionMember(memberCode);
                bool chkCase = Conditions != null && Conditions.Count > 0;
                return chkDate && chkMember && chkCase && chkCase;
            }

    }

    public class ItemCondition
    {
        public string ItemCode
        {
            get;
            set;
        }
        public string ItemName
        {
            get;
            set;
        }
        public string UnitCode
        {
            get;
            set;
        }
        public decimal Qty
        {
            get;
            set;
        }
        public int GroupNumber
        {
            get;
            set;
        }
    }

    public class ItemGroupCondition
    {
        public int GroupNumber
        {
            get;
            set;
        }
        public decimal Qty
        {
            get;
            set;
        }
        public decimal Amount
        {
            get;
            set;
        }
    }


    public class PromotionCommand
    {
        public decimal Qty
        {
            get;
            set;
        }
        public string Command
        {
            get;
            set;
        }
    }



}
