/*
 * Computes a credit-card surcharge on an amount and the total to collect, and reads a card type's
 * charge rate from the database. The constructor stores the amount and rate string and runs the
 * calculation at once, so all three read-only results are ready on return.
 * CalculateCreditCardChargeAmount always ends by calling CalcTotal, which keeps SumAmount in step
 * with ChargeAmount.
 */
namespace NorreRel.CashBankProcess
{
    using MyLib;
    using System;
    using System.Data;

    public class _creditCardChargeProcess
    {
        private decimal _amount;
        public decimal Amount
        {
            get { return _amount; }
        }
        private string _chargingRate = "";
        public string ChargingRate
        {
            get { return _chargingRate; }
        }
        private decimal _chargeAmount;
        public decimal ChargeAmount
        {
            get { return _chargeAmount; }
        }
        private decimal _sumAmount;
        public decimal SumAmount
        {
            get { return _sumAmount; }
        }

        public _creditCardChargeProcess(decimal amount, string chargingRate)
        {
            this._amount = amount;
            this._chargingRate = chargingRate;
            this.CalculateCreditCardChargeAmount();
        }

        public void CalculateCreditCardChargeAmount()
        {
            // An empty rate leaves ChargeAmount at its current value, which is zero after
            // construction, so SumAmount then equals Amount.
            if (this._chargingRate != "")
            {
                // A rate containing % with a positive amount goes to the MyLib percentage routine,
                // with the amount passed both as the base and as the third argument; every other
                // rate string is read as a fixed charge.
                if ((this._amount > 0M) && (this._chargingRate.IndexOf("%") != -1))
                {
                    decimal rate = MyLib._myGlobal._calcDiscountOnly(this._amount, this._chargingRate, this._amount, _g.g._companyProfile._gl_no_decimal)._discountAmount;
                    this._chargeAmount = rate;
                }
                else
                {
                    decimal charge = MyLib._myGlobal._decimalPhase(this._chargingRate);
                    this._chargeAmount = charge;
                }
            }
            this.CalcTotal();
        }

        public void CalcTotal()
        {
            // Example: Amount 1000 and ChargeAmount 30 give SumAmount 1030.
            this._sumAmount = this._amount + this._chargeAmount;
        }

        public static string GetCreditChargingRate(_myFrameWork myFrameWork, string databaseName, string creditCardTypeName)
        {
            string _chargeRate= "";            
            // Single quotes in the type name are doubled, so O'K is matched as 'O''K', and a null
            // name is matched as an empty code.
            string query = "select " + _g.d.erp_credit_type._charge_rate + " from " + _g.d.erp_credit_type._table + " where " + _g.d.erp_credit_type._code + "='" + (creditCardTypeName ?? "").Replace("'", "''") + "'";
            DataSet ds1 = myFrameWork._query(databaseName, query);
            // With no matching row the empty string is returned, which
            // CalculateCreditCardChargeAmount treats as no charge.
            if ((ds1.Tables.Count > 0) && (ds1.Tables[0].Rows.Count > 0))
            {
                _chargeRate = ds1.Tables[0].Rows[0][_g.d.erp_credit_type._charge_rate].ToString();                
            }
            return _chargeRate;
        }

    }
}
