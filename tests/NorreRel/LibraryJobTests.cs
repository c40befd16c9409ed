/*
 * Checks library jobs that run wholly in memory, without a database. They cover building an
 * account tree and reading trial-balance lines from it, and merging ledger movements of one
 * account. They also cover classifying account codes, straight-line depreciation by year, month
 * and day, credit card charges, promotion date and member rules, and the VAT split of a POS line.
 * Each test builds its inputs inline and asserts exact figures worked from them.
 */
using System;
using System.Collections.Generic;
using NorreRel;
using NorreRel.GLProcess;
using Xunit;

namespace Tests.Part021
{
    /// <summary>
    /// The library jobs of part 021 that work in memory: account tree and trial balance, asset
    /// depreciation, credit card charge, promotion rules.
    /// </summary>
    public class LibraryJobTests
    {
        static global::NorreRel.MasterData.ChartOfAccount _chart(string code, string name, string mainCode)
        {
            // mainCode links an account to its parent; an empty mainCode makes it a top account.
            return new global::NorreRel.MasterData.ChartOfAccount() { code = code, name_1 = name, name_2 = name, main_code = mainCode, status = 0 };
        }

        [Fact]
        public void AccountTreeGivesTrialBalanceLinesWithSubtotals()
        {
            ChartOfAccountData charts = new ChartOfAccountData();
            // The three accounts form one chain: 1000 is the parent of 1100, which is the parent
            // of 1110.
            charts.AddCharts(new global::NorreRel.MasterData.ChartOfAccount[] { _chart("1000", "Asset", ""), _chart("1100", "Cash", "1000"), _chart("1110", "Petty", "1100") });
            AccountTreeNode root = charts.ProcessChartOfAccountNode();
            GeneralLedgerDataCollection data = new GeneralLedgerDataCollection();
            // Only the leaf account has a movement, so every subtotal above it can only come from
            // this 500.
            data.AddGLData(new GeneralLedgerData() { AccontCode = "1110", AccontName = "Petty", DebitAmount = 500 });

            List<_glViewJounalDetailListType> lines = new FinancialStatementDataProcess(root, data).ProcessTrialBalanceSheet();

            // The three accounts yield seven lines, three of which are subtotals.
            Assert.Equal(7, lines.Count);
            _glViewJounalDetailListType petty = lines.Find(x => x._accountCode == "1110" && x._lineType == _glViewJounalDetailListLineType.Detail);
            Assert.Equal("1110:Petty(0,0,500,0,500,0)", petty.ToString());
            List<_glViewJounalDetailListType> subTotals = lines.FindAll(x => x._lineType == _glViewJounalDetailListLineType.SubTotal);
            Assert.Equal(3, subTotals.Count);
            // The leaf's 500 debit is carried up into all three subtotals.
            Assert.All(subTotals, x => Assert.Equal(500M, x._debit));
            // The first subtotal found is the very object at index 4, not a copy.
            Assert.Same(subTotals[0], lines[4]);
        }

        [Fact]
        public void MovementsOfOneAccountAddUp()
        {
            GeneralLedgerDataCollection data = new GeneralLedgerDataCollection();
            data.AddGLData(new GeneralLedgerData() { AccontCode = "1110", DebitAmount = 500 });
            data.AddGLData(new GeneralLedgerData() { AccontCode = "1110", DebitAmount = 200, CreditAmount = 50 });
            // Two movements of account 1110 merge into one entry: debit 500 + 200 = 700 and credit
            // 0 + 50 = 50.
            Assert.Single(data);
            Assert.Equal(700M, data[0].DebitAmount);
            Assert.Equal(50M, data[0].CreditAmount);
        }

        [Fact]
        public void MainAccountLevelComesFromTheCodePattern()
        {
            ChartOfAccountProcess process = new ChartOfAccountProcess();
            // In these cases, 1000 gives 0, 1100 gives 1 and 1110 gives -1.
            Assert.Equal(1, process.CheckMainAccountLevel("1100"));
            Assert.Equal(0, process.CheckMainAccountLevel("1000"));
            Assert.Equal(-1, process.CheckMainAccountLevel("1110"));
        }

        [Fact]
        public void StraightLineDepreciationByYearAndMonth()
        {
            _assetDepreciation asset = new _assetDepreciation(100000M, 0M, 1M, new DateTime(2020, 1, 1), new DateTime(2024, 12, 31), 5M);
            // The yearly figure is (100000 − 1) / 5 = 19999.8, matching the third amount taken off
            // the cost before a five-year split.
            Assert.Equal(19999.8M, asset._getYearDepreciationValue);

            List<_assetDepreciationValue> years = asset.processByYear(_assetDepreciation.DepreciationMode.จำนวนวันจริง);
            Assert.Equal(5, years.Count);
            // The five years 2020 to 2024 each end on 31 December and carry the same 19999.8.
            Assert.Equal(new DateTime(2020, 12, 31), years[0]._date);
            Assert.All(years, x => Assert.Equal(19999.8M, x._value));

            List<_assetDepreciationValue> months = new _assetDepreciation(100000M, 0M, 1M, new DateTime(2020, 1, 1), new DateTime(2024, 12, 31), 5M).processByMonth(_assetDepreciation.DepreciationMode.จำนวนวันบัญชี);
            Assert.Equal(60, months.Count);
            decimal total = 0M;
            months.ForEach(x => total += x._value);
            // The 60 monthly values of 2020 to 2024 add up to 99999, again the cost less 1.
            Assert.Equal(99999M, total);
        }

        [Fact]
        public void DepreciationReportCountsTheYearsBeforeThePeriod()
        {
            string row = new _assetDepreciation(100000M, 0M, 1M, new DateTime(2020, 1, 1), new DateTime(2024, 12, 31), 5M)._processDepreciation("A1", "Car", 100000M, "R", "5100", "1290", 0M, _assetDepreciation.DepreciationBy.ปี, _assetDepreciation.DepreciationMode.จำนวนวันจริง, new DateTime(2022, 1, 1), new DateTime(2022, 12, 31));
            // For 2022, 2020 and 2021 give 2 × 19999.8 = 39999.6, so as_come is 100000 − 39999.6 =
            // 60000.4. sum_depreciate counts three years: 3 × 19999.8 = 59999.4. as_valuego is
            // 60000.4 − 19999.8 = 40000.6.
            Assert.Contains("<sum_depreciate>59999.4</sum_depreciate><as_come>60000.4</as_come><c0>19999.8</c0><as_result>19999.8</as_result><as_valuego>40000.6</as_valuego>", row);
        }

        [Fact]
        public void TaxModeMonthsOfAScheduleEndingInItsStartYear()
        {
            // With a third amount of 0, the six months from July to December 2020 must share the
            // whole 12000.
            List<_assetDepreciationValue> months = new _assetDepreciation(12000M, 0M, 0M, new DateTime(2020, 7, 1), new DateTime(2020, 12, 31), 1M).processByMonth(_assetDepreciation.DepreciationMode.จำนวนวันสรรพากร);
            decimal total = 0M;
            months.ForEach(x => total += x._value);
            Assert.Equal(6, months.Count);
            Assert.Equal(12000M, total);
        }

        [Fact]
        public void DayViewGivesOneColumnADayAcrossDaysWithoutAmount()
        {
            // A cheap asset charges nothing on most days of 2021; 30 and 31 December 2020 and
            // 1 December 2021 carry amounts, so the period has 337 days, c0 to c336.
            string row = new _assetDepreciation(1M, 0M, 0M, new DateTime(2020, 1, 1), new DateTime(2024, 12, 31), 5M)._processDepreciation("A1", "Pen", 1M, "R", "5100", "1290", 0M, _assetDepreciation.DepreciationBy.วัน, _assetDepreciation.DepreciationMode.จำนวนวันจริง, new DateTime(2020, 12, 30), new DateTime(2021, 12, 1));
            Assert.Contains("<c2>0</c2>", row);
            // c336 is followed directly by as_result, so it is the last day column.
            Assert.Contains("<c336>0.01</c336><as_result>", row);
        }

        [Fact]
        public void CreditCardChargeByPercentOrAmount()
        {
            global::NorreRel.CashBankProcess._creditCardChargeProcess percent = new global::NorreRel.CashBankProcess._creditCardChargeProcess(1000M, "3%");
            // "3%" charges 3% of 1000 = 30 on top.
            Assert.Equal(30M, percent.ChargeAmount);
            Assert.Equal(1030M, percent.SumAmount);
            // A value without % is a flat charge: 1000 + 50 = 1050. An empty rate charges nothing.
            Assert.Equal(1050M, new global::NorreRel.CashBankProcess._creditCardChargeProcess(1000M, "50").SumAmount);
            Assert.Equal(1000M, new global::NorreRel.CashBankProcess._creditCardChargeProcess(1000M, "").SumAmount);
        }

        [Fact]
        public void PromotionRunsOnItsDaysForMembersWithConditions()
        {
            InventoryPromotion promotion = new InventoryPromotion()
            {
                PromotionByDate = true,
                FromDate = new DateTime(2024, 1, 1),
                ToDate = new DateTime(2024, 1, 31),
                LockDay = "06",
                MemberCondition = 1,
                Conditions = new List<ItemCondition>() { new ItemCondition() { ItemCode = "A001", Qty = 1 } }
            };
            // 13 January 2024 is a Saturday (DayOfWeek 6) inside the range, and a member code is
            // given.
            Assert.True(promotion.IsPromotionCanProcess(new DateTime(2024, 1, 13), "M001"));
            // With MemberCondition 1, an empty member code fails on the same day.
            Assert.False(promotion.IsPromotionCanProcess(new DateTime(2024, 1, 13), ""));
            // 15 January 2024 is a Monday, so it fails LockDay "06" though it lies in the range.
            Assert.False(promotion.IsPromotionCanProcess(new DateTime(2024, 1, 15), "M001"));
            // 3 February 2024 is a Saturday but lies after ToDate.
            Assert.False(promotion.IsPromotionCanProcess(new DateTime(2024, 2, 3), "M001"));

            PromotionSaleXAmountFreeProduct sale = new PromotionSaleXAmountFreeProduct();
            sale.LoadPromotion(promotion);
            Assert.True(sale.IsContainItem(new ProductItem() { _itemCode = "A001" }));
            // Only the item code named in the conditions is matched.
            Assert.False(sale.IsContainItem(new ProductItem() { _itemCode = "B001" }));
        }

        [Fact]
        public void PosLineTakesVatOutOfAnIncludedAmount()
        {
            ProductItem item = new ProductItem() { _qty = 1, _price = 107, _vatRate = 7, _taxType = 0, _vat_type = 1, _discountWord = "10%", discountTopup = "5" };
            // With _vat_type 1 the price of 107 already includes VAT at 7%: 107 / 1.07 = 100 net
            // and 7 VAT. The discount words do not lower _amount here.
            item.CalcItemAmount();
            Assert.Equal(107M, item._amount);
            Assert.Equal(100M, item._sumAmountExcludeVat);
            Assert.Equal(7M, item._totalVatValue);
            // The description joins the discount word and the top-up, giving the latter a "T:"
            // prefix.
            Assert.Equal("10%,T:5", item.DiscountDescription);
            // On a bill whose VAT is not included the line keeps its whole amount and no VAT.
            item._vat_type = 0;
            Assert.Equal(107M, item._sumAmountExcludeVat + item._totalVatValue);
        }
    }
}
