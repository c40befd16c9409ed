/*
 * Computes a transaction's totals: discount, VAT base, VAT, after-VAT amount, non-VAT amount and
 * final amount. The constructor fixes the rounding precision, the VAT type and three discount
 * settings. _vatCalc branches first on VAT type, then on _discountType and _discount_vat_type, and
 * packs the values into an icTransProcessResult. The settings are the only state that carries from
 * one call to the next.
 */
using VelreTecobal;
namespace LordeRio
{
    public class _icTransProcess
    {
        public _icTransProcess(int amountPoint, int discountType, int discount_vat_type, _g.g._vatTypeEnum vatType, bool discount_step_round_off)
        {
            this._amountPoint = amountPoint;
            this._discountType = discountType;
            this._discount_vat_type = discount_vat_type;
            this._vatType = vatType;
            this._discount_step_round_off = discount_step_round_off;
        }
        int _amountPoint; // set decimal ตำแหน่งทศนิยม
        int _discountType = 0; // 1 ก่อนภาษี / -1 หลังภาษี
        bool _discount_step_round_off = false; // true ปัดเศษหลังหักส่วนลุด / false ก่อนหัก / flase ท้ายบิล

        int _discount_vat_type = 0; // ภาษีก่อนหักส่วนลน 0 -> ปัดยอดก่อน , 1 -> ปัดหลัง , 2 -> หักเหลือทั้งยอดแล้วคำนวน
        _g.g._vatTypeEnum _vatType;
        public icTransProcessResult _vatCalc(decimal totalValueVat, decimal totalValueNoVat, string discountWord, decimal vatRate, decimal advanceAmount, decimal serviceChargeAmount, decimal extraDiscount = 0M)
        {
            // Only the VAT-able part is rounded to _amountPoint. The non-VAT part is used as
            // passed in.
            totalValueVat = MyLib._myGlobal._round(totalValueVat, _amountPoint);
            decimal _totalExcVat = totalValueNoVat;
            decimal _total = totalValueVat + _totalExcVat;

            // The discount is _total minus the sum of the discounted total and extraDiscount. For
            // example, a total of 1000 that discounts to 900, with extraDiscount 0, gives a
            // discount of 100. The round-off flag is passed inverted.
            decimal _totalDiscount = _total - (MyLib._myGlobal._calcAfterDiscount(discountWord, _total,_amountPoint, 1M, !_discount_step_round_off) + extraDiscount);

            decimal _valueNoVat = 0M;
            decimal _vatValue = 0M;
            decimal _totalAfterVat = 0M;
            decimal _totalAmount = 0M;
            decimal _serviceChargeInclude = 0M;

            // This holds the share of the discount not taken from the VAT-able amount. Later it is
            // subtracted from _totalExcVat.
            decimal _round = 0M;

            switch (_vatType)
            {
                case _g.g._vatTypeEnum.แยกนอก:
                    if (_discountType == 1)
                    {
                        switch (_discount_vat_type)
                        {
                            // The whole discount and the advance come off the VAT-able amount plus
                            // service charge. For example, with VAT-able 100, no service charge,
                            // discount 150 and advance 0, the base and VAT are both 0 and _round
                            // is 50. The extra 50 then reduces the non-VAT total.
                            case 0:
                                if (totalValueVat + serviceChargeAmount < _totalDiscount + advanceAmount)
                                {
                                    _valueNoVat = 0M;
                                    _round = _totalDiscount - totalValueVat;
                                }
                                else
                                    _valueNoVat = (totalValueVat + serviceChargeAmount) - _totalDiscount - advanceAmount;

                                _vatValue = totalValueVat + serviceChargeAmount < _totalDiscount + advanceAmount ? (0M) : MyLib._myGlobal._round(_valueNoVat * (vatRate / 100M), _amountPoint);
                                break;
                            // The discount is split by each part's share of _total. For example,
                            // with VAT-able 600, non-VAT 400, discount 100 and rate 7, the VAT
                            // share is 60 and _round is 40. The base is 540 and VAT is 37.80,
                            // giving a final amount of 360 + 577.80 = 937.80.
                            case 1:
                                decimal _calcDiscountPerValueVat = 0M; // ตัวแปรเก็บส่วนลดแยกที่ถึงก่อน
                                // The guard keeps a zero total from being used as a divisor.
                                if (_total > 0M)
                                {
                                    _calcDiscountPerValueVat = MyLib._myGlobal._round(_totalDiscount * (totalValueVat / (totalValueVat + totalValueNoVat)), _amountPoint);
                                }
                                _round = _totalDiscount - _calcDiscountPerValueVat;
                                _valueNoVat = (totalValueVat - _calcDiscountPerValueVat) - advanceAmount;
                                _vatValue = MyLib._myGlobal._round(_valueNoVat * (vatRate / 100M), _amountPoint);
                                break;
                            case 2:
                                break;
                        }
                        _totalAfterVat = _valueNoVat + _vatValue;
                        _totalExcVat = _totalExcVat - _round;
                        _totalAmount = _totalExcVat + _totalAfterVat;
                    }
                    else
                    {
                        // When the discount comes after VAT, VAT is charged on the full VAT-able
                        // amount less the advance. It is rounded with the company's item decimal
                        // setting instead of _amountPoint. The discount is subtracted only from
                        // the final amount. For example, VAT-able 100, rate 7 and discount 10 give
                        // VAT 7 and a total of 97.
                        _valueNoVat = totalValueVat - advanceAmount;
                        _vatValue = MyLib._myGlobal._round(_valueNoVat * (vatRate / 100M), _g.g._companyProfile._item_amount_decimal);
                        _totalAfterVat = _valueNoVat + _vatValue;
                        _totalAmount = _valueNoVat + _totalExcVat + _vatValue - _totalDiscount;
                    }
                    break;
                case _g.g._vatTypeEnum.รวมใน:
                    if (_discountType == 1)
                    {
                        // In this branch the final amount is fixed before the split, so the
                        // _discount_vat_type cases change only the base and the VAT.
                        _totalAmount = _total + _serviceChargeInclude - _totalDiscount - advanceAmount;
                        switch (_discount_vat_type)
                        {
                            case 0:
                                // VAT is extracted from a VAT-inclusive net amount. The base is
                                // net×100/(100+rate), and the VAT is the remainder, so base plus
                                // VAT equals the net exactly. For example, a net of 107 at 7%
                                // gives a base of 100 and VAT of 7. If the discount and advance
                                // exceed the VAT-able amount, both values are 0.
                                _valueNoVat = (totalValueVat + _serviceChargeInclude) < (_totalDiscount + advanceAmount) ? (0) : MyLib._myGlobal._round(((totalValueVat + _serviceChargeInclude) - (_totalDiscount + advanceAmount)) * 100M / (100M+vatRate), _amountPoint);
                                _vatValue =  (totalValueVat + _serviceChargeInclude) < (_totalDiscount + advanceAmount) ? (0) : MyLib._myGlobal._round((totalValueVat + _serviceChargeInclude) - (_totalDiscount + advanceAmount) - _valueNoVat, _amountPoint);
                                break;
                            case 1:
                                decimal _calcDiscountPerValueVat = 0M; // ตัวแปรเก็บส่วนลดแยกที่ถึงก่อน
                                if (_total > 0M)
                                {
                                    _calcDiscountPerValueVat = MyLib._myGlobal._round(_totalDiscount * (totalValueVat / (totalValueVat + totalValueNoVat)), _amountPoint);
                                }
                                _round = _totalDiscount - _calcDiscountPerValueVat;
                                // Unlike case 0, there is no floor at zero here, so a large
                                // advance can make the base negative.
                                _valueNoVat = MyLib._myGlobal._round(((totalValueVat + _serviceChargeInclude) - (_calcDiscountPerValueVat + advanceAmount)) * 100M / (100M + vatRate), _amountPoint);
                                _vatValue = MyLib._myGlobal._round((totalValueVat + _serviceChargeInclude) - (_calcDiscountPerValueVat + advanceAmount) - _valueNoVat, _amountPoint);
                                break;
                        }
                        _totalAfterVat = _valueNoVat + _vatValue;
                        _totalExcVat = _totalExcVat - _round;
                    }
                    else
                    {
                        // The discount leaves the VAT split untouched and comes off only the final
                        // amount.
                        _totalAmount = _total - _totalDiscount - advanceAmount;
                        _valueNoVat = MyLib._myGlobal._round(((totalValueVat + _serviceChargeInclude) - advanceAmount) * 100M / (100M + vatRate), _amountPoint);
                        _vatValue = MyLib._myGlobal._round((totalValueVat + _serviceChargeInclude) - advanceAmount - _valueNoVat, _amountPoint);
                        _totalAfterVat = _valueNoVat + _vatValue;
                    }
                    break;
                case _g.g._vatTypeEnum.ยกเว้นภาษี:
                case _g.g._vatTypeEnum.ไม่มีภาษี:
                    // For these types the base, after-VAT and non-VAT result fields are not
                    // computed, so they stay at their initial values.
                    _vatValue = 0M;
                    _totalAmount = _total - _totalDiscount - advanceAmount;
                    break;
            }

            icTransProcessResult _result = new icTransProcessResult();

            _result.total_value = _total;
            _result.total_discount = _totalDiscount;
            _result.total_before_vat = _valueNoVat;
            _result.total_vat_value = _vatValue;
            _result.total_after_vat = _totalAfterVat;
            _result.total_except_vat = _totalExcVat;
            _result.total_amount = _totalAmount;

            return _result;
        }
    }
}
