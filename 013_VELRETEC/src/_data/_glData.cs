/*
 * Builds general-ledger posting templates for inventory and payables document types. getDocFormat
 * maps a transaction control type to one of the doc* builder methods. Each builder creates a new
 * _docFormatClass from a short document code and its control type, then adds numbered
 * _actionCodeGL entries. Each entry carries a description, a debit, credit or combined
 * debit/credit flag, and an optional account-split array. Between calls, the only shared state is
 * the productCostAccountSplit array, which the finished-goods template hands to both of its
 * entries. Separately, importDocFormatTemplate reads a template table from a JSON file in the
 * process's current directory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;

using MyLib;
using _g;
using Newtonsoft.Json;

namespace VELRETEC._data
{
    /// <summary>
    /// เป็นข้อมูลต่างๆ ของ class นี้ เป็น gl
    /// </summary>
    public class _glData
    {
        List<_g._docFormatClass> docFormatList;

        /// <summary>
        /// Only creates an empty list; templates are not built here but on demand, each time a doc*
        /// method runs.
        /// </summary>
        public _glData()
        {
            docFormatList = new List<_g._docFormatClass>();
        }

        /// <summary>
        /// Returns a newly built template on every call, because each branch runs a builder that
        /// constructs a new _docFormatClass, so a caller's edits to the result never reach later
        /// lookups. For example, passing คลัง_ปรับสต็อกลง yields a template with code "IS" and two
        /// action codes, 1 on the debit side and 2 on the credit side.
        /// </summary>
        public _g._docFormatClass getDocFormat(_g.g._transControlTypeEnum controlType)
        {
            // Each control type that has a template below is mapped to it. Any other value falls
            // through to the null return, so callers must handle null.
            switch (controlType)
            {
                                
                case _g.g._transControlTypeEnum.คลัง_สินค้าสำเร็จรูป:
                    // Finished goods is the only case here whose template carries account-split
                    // data; every other builder passes null for it.
                    return docFinishGoods();
                case _g.g._transControlTypeEnum.คลัง_เบิกใช้วัตถุดิบ:
                    return docInventoryIssue();
                case _g.g._transControlTypeEnum.คลัง_รับคืนเบิกใช้วัตถุดิบ:
                    return docInventoryIssueReturn();
                case _g.g._transControlTypeEnum.คลัง_โอนสินค้า_ออก:
                    return docInventoryTransferOut();
                case _g.g._transControlTypeEnum.คลัง_ปรับสต็อกเพิ่ม:
                    return docInventoryAdjust();
                case _g.g._transControlTypeEnum.คลัง_ปรับสต็อกลง:
                    return docInventoryAdjustDown();
                case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายชำระหนี้:
                    return docAPAdvancePayment();
                case _g.g._transControlTypeEnum.เจ้าหนี้_รับชำระหนี้:
                    return docAPAdvancePaymentReturn();
                case _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายเงินมัดจำ:
                    return docAPDepositPayment();
                case _g.g._transControlTypeEnum.เจ้าหนี้_รับชำระเงินมัดจำ:
                    return docAPDepositPaymentReturn();
                case _g.g._transControlTypeEnum.เจ้าหนี้_ซื้อสินค้าและบริการ:
                    return docAPPurchase();
            }
            
            return null;
        }
        /// <summary>
        /// สร้างรูปแบบบัญชี คลัง สินค้าสำเร็จรูป 
        /// </summary>
        /// <returns></returns>
        public _g._docFormatClass  docFinishGoods()
        {
            // The first argument is the short document code stored with the template, and the
            // control type matches the case in getDocFormat that leads to this method.
            _g._docFormatClass _docF = new _g._docFormatClass("IF",_g.g._transControlTypeEnum.คลัง_สินค้าสำเร็จรูป);

            // Both entries get the same productCostAccountSplit array instance, and so does every
            // finished-goods template built by this _glData object, because the field is created
            // once per instance by its initializer.
            _docF.addActionGL(new _g._actionCodeGL(1, "สินค้าสำเร็จรูป", AccountTypeEnum.เดบิต, productCostAccountSplit));
            _docF.addActionGL(new _g._actionCodeGL(2, "งานระหว่างทำ", AccountTypeEnum.เครดิต, productCostAccountSplit));

            return _docF;
        }
        /// <summary>
        /// รหัสแยกบัญชีสินค้า บัญชีต้นทุน บัญชีรายได้ ใช้ร่วมกันได้
        /// </summary>
        _g.AccountSplitDetail[] productCostAccountSplit= new _g.AccountSplitDetail[]{
            new AccountSplitDetail("&ACC1&", "รหัสผังบัญชีสินค้า"),
            new AccountSplitDetail("&ACC2&", "รหัสผังบัญชีต้นทุน"),
            new AccountSplitDetail("&ACC3&", "รหัสผังบัญชีรายได้"),
            new AccountSplitDetail("&ACC4&", "รหัสผังบัญชีรับคืน")
        };
        /// <summary>
        /// เบิกใช้วัตถุดิบ
        /// </summary>
        /// <returns></returns>
        public _g._docFormatClass docInventoryIssue()
        {
            // Codes 1 and 2 pass null instead of a split array, so no placeholder list is
            // attached, unlike the finished-goods template.
            _g._docFormatClass _docF = new _g._docFormatClass("IO", _g.g._transControlTypeEnum.คลัง_เบิกใช้วัตถุดิบ);

            _docF.addActionGL(new _g._actionCodeGL(1, "งานระหว่างทำ", AccountTypeEnum.เดบิต, null));
            _docF.addActionGL(new _g._actionCodeGL(2, "วัตถุดิบคงเหลือ", AccountTypeEnum.เครดิต, null));

            return _docF;
        }
        /// <summary>
        /// สร้างรูปแบบบัญชี รับคืนเบิกใช้วัตถุดิบ 
        /// </summary>
        /// <returns></returns>
        public _g._docFormatClass docInventoryIssueReturn()
        {
            _g._docFormatClass _docF = new _g._docFormatClass("IR", _g.g._transControlTypeEnum.คลัง_รับคืนเบิกใช้วัตถุดิบ);

            // Codes 1 and 2 sit on the opposite accounts from the issue template: here 1 is the
            // raw-material credit and 2 the work-in-progress debit. So a code number cannot be
            // assumed to mean the same account across templates.
            _docF.addActionGL(new _g._actionCodeGL(1, "วัตถุดิบคงเหลือ", AccountTypeEnum.เครดิต, null));
            _docF.addActionGL(new _g._actionCodeGL(2, "งานระหว่างทำ", AccountTypeEnum.เดบิต, null));

            return _docF;
        }
        public _g._docFormatClass docInventoryTransferOut()
        {
            _g._docFormatClass docF = new _g._docFormatClass("IM", _g.g._transControlTypeEnum.คลัง_โอนสินค้า_ออก);
            // Both entries share one description and differ only in side, so only the code (1
            // debit, 2 credit) tells them apart.
            docF.addActionGL(new _g._actionCodeGL(1, "สินค้าคงเหลือ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(2, "สินค้าคงเหลือ", AccountTypeEnum.เครดิต, null));
            return docF;
        }
        public _g._docFormatClass docInventoryAdjust()
        {
            _g._docFormatClass docF = new _g._docFormatClass("IA", _g.g._transControlTypeEnum.คลัง_ปรับสต็อกเพิ่ม);
            // Code 1 debits the stock or raw-material line and code 2 credits other income, the
            // reverse of the stock-decrease template below.
            docF.addActionGL(new _g._actionCodeGL(1, "สินค้า/วัตถุดิบ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(2, "รายได้อื่นๆ", AccountTypeEnum.เครดิต, null));
            return docF;
        }
        public _g._docFormatClass docInventoryAdjustDown()
        {
            _g._docFormatClass docF = new _g._docFormatClass("IS", _g.g._transControlTypeEnum.คลัง_ปรับสต็อกลง);
            // The debit side is given code 1 and the credit side code 2, as in the
            // stock-increase template.
            docF.addActionGL(new _g._actionCodeGL(1, "ค่าใช้จ่ายอื่นๆ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(2, "สินค้าวัตถุดิบ", AccountTypeEnum.เครดิต, null));
            return docF;
        }
        public _g._docFormatClass docAPAdvancePayment()
        {
            // The codes are not contiguous. 1 is the advance, 5 to 8 are payment channels, 11 and
            // 12 are other expense and income, and 31 is the payment discount. 88 and 89 cover
            // other currencies, and 92 and 93 cover rounding. All entries from 11 on use the
            // combined debit/credit flag instead of a fixed side.
            _g._docFormatClass docF = new _g._docFormatClass("PD", _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายชำระหนี้);
            docF.addActionGL(new _g._actionCodeGL(1, "ยอดเงินล่วงหน้า", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(5, "ยอดจ่ายเงิน (เงินสด)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(6, "ยอดจ่ายเงิน (เช็คจ่าย)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(7, "ยอดจ่ายเงิน (เงินโอน)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(8, "ยอดจ่ายเงิน (เงินสดย่อย,บัตรเครดิต)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(11, "ค่าใช้จ่ายอื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(12, "รายได้อื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(31, "ส่วนลดชำระเงิน", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(88, "ยอดชาร์จสกุลเงินอื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(89, "ยอดชำระด้วยสกุลเงินอื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(92, "ยอดปัดเศษเพิ่ม (จากการทอนเงิน+จ่ายเกิน)", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(93, "ยอดปัดเศษลด (จากการทอนเงิน+จ่ายขาด)", AccountTypeEnum.เดบิต_เครดิต, null));
            return docF;
        }
        public _g._docFormatClass docAPAdvancePaymentReturn()
        {
            // Mirrors the payment template with the sides swapped: channels 5 to 8 become debits
            // and the advance, code 1, becomes the credit. It also adds codes 9 and 10 for
            // credit-card amounts and charges, which the payment template lacks. Entries are added
            // in this listed order, not sorted by code.
            _g._docFormatClass docF = new _g._docFormatClass("PDR", _g.g._transControlTypeEnum.เจ้าหนี้_รับชำระหนี้);
            docF.addActionGL(new _g._actionCodeGL(5, "ยอดจ่ายเงิน (เงินสด)", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(6, "ยอดจ่ายเงิน (เช็ครับ)", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(7, "ยอดจ่ายเงิน (เงินโอน)", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(8, "ยอดจ่ายเงิน (เงินสดย่อย)", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(1, "ยอดเงินล่วงหน้า", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(9, "ยอดจ่ายเงิน (บัตรเครดิต)", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(10, "ยอด Charge บัตรเครดิต", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(11, "ค่าใช้จ่ายอื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(12, "รายได้อื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(31, "ส่วนลดชำระเงิน", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(88, "ยอดชาร์จสกุลเงินอื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(89, "ยอดจ่ายเงิน (สกุลเงินอื่นๆ)", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(93, "ยอดปัดเศษเพิ่ม (จากการทอนเงิน+จ่ายเกิน)", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(92, "ยอดปัดเศษลด (จากการทอนเงิน+จ่ายขาด)", AccountTypeEnum.เดบิต_เครดิต, null));
            return docF;
        }
        // เงินมัดจำ
        public _g._docFormatClass docAPDepositPayment()
        {
            // Codes 1, 2, 22 and 23 are debits for the deposit and its tax variants, 3 and 4 are
            // withholding-tax credits, and 5 to 8 are payment channels on the credit side. Code 90
            // appears in this payables template only, not in the other three.
            _g._docFormatClass docF = new _g._docFormatClass("PC", _g.g._transControlTypeEnum.เจ้าหนี้_จ่ายเงินมัดจำ);
            docF.addActionGL(new _g._actionCodeGL(1, "ยอดเงินมัดจำ (ไม่รวมภาษีมูลค่าเพิ่ม)", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(2, "ภาษีมูลค่าเพิ่ม", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(23, "ยอดภาษีมูลค่าเพิ่ม ประเภทภาษีซื้อยังไม่ถึงกำหนดชำระ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(22, "ยอดภาษีมูลค่าเพิ่ม ประเภทภาษีซื้อขอคืนไม้่ได้", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(3, "ภาษีหัก ณ. ที่จ่าย ภงด.3", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(4, "ภาษีหัก ณ. ที่จ่าย ภงด.53", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(5, "ยอดจ่ายเงิน (เงินสด)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(6, "ยอดจ่ายเงิน (เช็คจ่าย)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(7, "ยอดจ่ายเงิน (เงินโอนจากบัญชีเงินฝาก)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(8, "ยอดจ่ายเงิน (เงินสดย่อย)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(11, "ค่าใช้จ่ายอื่นๆ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(12, "รายได้อื่นๆ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(31, "ส่วนลดชำระเงิน", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(88, "ยอดชาร์จสกุลเงินอื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(89, "ยอดจ่ายเงิน (สกุลเงินอื่นๆ)", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(90, "ผลต่างจากการปัดเศษ GL", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(92, "ยอดปัดเศษเพิ่ม (จากการทอนเงิน+จ่ายเกิน)", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(93, "ยอดปัดเศษลด (จากการทอนเงิน+จ่ายขาด)", AccountTypeEnum.เดบิต_เครดิต, null));
            return docF;
        }
        public _g._docFormatClass docAPDepositPaymentReturn()
        {
            // The deposit and tax lines, codes 1 and 2, become credits, and the cash-side codes 5
            // to 10 become debits. Codes 3, 4, 22, 23 and 90 from the deposit-payment template are
            // not included here.
            _g._docFormatClass docF = new _g._docFormatClass("PCR", _g.g._transControlTypeEnum.เจ้าหนี้_รับชำระเงินมัดจำ);
            docF.addActionGL(new _g._actionCodeGL(1, "ยอดเงินมัดจำ (ไม่รวมภาษีมูลค่าเพิ่ม)", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(2, "ภาษีมูลค่าเพิ่ม", AccountTypeEnum.เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(5, "ยอดเงินสด", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(6, "ยอดเช็ค", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(7, "ยอดเงินโอน", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(8, "ยอดเงินสดย่อย", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(9, "ยอดบัตรเครดิต", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(10, "ยอด Charge บัตรเครดิต", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(11, "ค่าใช้จ่ายอื่นๆ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(12, "รายได้อื่นๆ", AccountTypeEnum.เดบิต, null));
            docF.addActionGL(new _g._actionCodeGL(31, "ส่วนลดชำระเงิน", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(88, "ยอดชาร์จสกุลเงินอื่นๆ", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(89, "ยอดจ่ายเงิน (สกุลเงินอื่นๆ)", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(92, "ยอดปัดเศษเพิ่ม (จากการทอนเงิน+จ่ายเกิน)", AccountTypeEnum.เดบิต_เครดิต, null));
            docF.addActionGL(new _g._actionCodeGL(93, "ยอดปัดเศษลด (จากการทอนเงิน+จ่ายขาด)", AccountTypeEnum.เดบิต_เครดิต, null));
            return docF;
        }
        public _g._docFormatClass docAPPurchase()
        {
            _g._docFormatClass docF = new _g._docFormatClass("PU", _g.g._transControlTypeEnum.เจ้าหนี้_ซื้อสินค้าและบริการ);
            return docF;
        }
        /// <summary>
        /// Reads the whole file into memory and deserializes it with Json.NET as a DataSet,
        /// returning only the first table. The relative file name resolves against the process's
        /// current directory, which need not be the executable's folder.
        /// </summary>
        public DataTable importDocFormatTemplate()
        {
            DataTable _dt = null;
            // load gl format from file

            using (StreamReader _stb = new StreamReader("gl_doc_format.json"))
            {
                // The JSON must be an object whose properties name tables, each holding an array
                // of row objects; for example {"t":[{"a":1}]} gives one table "t" with column "a".
                // Tables[0] throws if the object holds no tables, and a file containing a literal
                // null makes DeserializeObject return null, so this line would throw.
                _dt = JsonConvert.DeserializeObject<DataSet>(_stb.ReadToEnd()).Tables[0];
            }

            return _dt;
        }
    }
}
