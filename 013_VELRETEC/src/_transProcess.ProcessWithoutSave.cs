using System;
using System.Collections.Generic;
using MyLib;

namespace VELRETEC
{
    /// <summary>
    /// The parts of the batch posting process that build one journal per document: the rule lines
    /// of the document's format are turned into journal lines by _transGLEntryProcess.
    /// </summary>
    public partial class _transProcess
    {
        /// <summary>Progress of a run: the text, and whether earlier text is cleared.</summary>
        public delegate void ProcessMessage(string message, bool clear);

        /// <summary>
        /// The journal of one document, built from the rule lines of its document format; an
        /// unknown format gives a journal with no lines. Header debit and credit are the sums of
        /// the lines.
        /// </summary>
        _glStruct processTransGLEntry(_transDataStruct data)
        {
            docFormat __docFormat = (docFormats == null) ? null : docFormats.Find(x => x.code == data.docFormatCode);
            if (__docFormat == null)
            {
                __docFormat = new docFormat(data.docFormatCode, "", "", "", "");
                __docFormat.glFormat = new List<docFormatGL>();
            }
            _transGLEntryProcess __process = new _transGLEntryProcess(__docFormat, data);
            __process.findGlChartOfAccountEventArgs += (code) => (glChartOfAccounts == null) ? null : glChartOfAccounts.Find(x => x.code == code);
            __process.findInventoryEventArgs += (code) => (inventories == null) ? null : inventories.Find(x => x.code == code);
            __process.findPassbookEventArgs += (code) => (passBooks == null) ? null : passBooks.Find(x => x.code == code);
            _glStruct __result = __process.processGLEntry();
            __result._docCode = data.docFormatCode;
            __result._debit = __result._sumDebit;
            __result._credit = __result._sumCredit;
            return __result;
        }

        /// <summary>
        /// The journals of the documents taken by phaseTransData, built but not saved.
        /// </summary>
        public List<_glStruct> _processWithoutSave()
        {
            List<_glStruct> __result = new List<_glStruct>();
            foreach (_transDataStruct __transDataStruct in _listTransDataStructs)
            {
                __result.Add(processTransGLEntry(__transDataStruct));
            }
            return __result;
        }

        /// <summary>Department, project, allocate, site and job splits of one posted line.</summary>
        void processDist(_transDataStruct data, string accountCode, _g.g._transControlTypeEnum transFlagCompare, string itemCode, int lineNumber, _glStruct glTemp, _glDetailStruct detail, decimal amount, bool isDebit, string extraWhere)
        {
            new _data._baseClassGLProcess(null, data).processDist(data, accountCode, transFlagCompare, itemCode, lineNumber, glTemp, detail, amount, isDebit, extraWhere);
        }

        /// <summary>
        /// Journal lines of one rule line: a product tag (&amp;ACC1&amp; .. &amp;ACC4&amp;) gives one line
        /// per product line of the document with the item's account (cost for 1 and 2, amount
        /// without VAT for 3 and 4); any other account (a chart code, &amp;ACCAR&amp;, &amp;ACCAP&amp;)
        /// gives one line with the header amount that the rule names in condition_case
        /// (total_amount when empty).
        /// </summary>
        class _transGLEntryProcess : _data._baseClassGLProcess
        {
            public _transGLEntryProcess(docFormat docFormat, _transDataStruct data) : base(docFormat, data)
            {
            }

            protected override List<_glDetailStruct> processDetailStructByActionCode(docFormatGL docFormatGL)
            {
                string __tag = docFormatGL.accountCodeWithoutFixed.ToUpper();
                if (__tag == "&ACC1&" || __tag == "&ACC2&" || __tag == "&ACC3&" || __tag == "&ACC4&")
                {
                    List<_transDataDetail> __products = data.details.FindAll(x => x.itemType != 9999);
                    List<_glDetailStruct> __lines = this.processAccountSplit(docFormatGL, _accountDetailType.สินค้า_ต้นทุน, __products);
                    return (__lines == null) ? new List<_glDetailStruct>() : __lines;
                }
                List<_glDetailStruct> __result = new List<_glDetailStruct>();
                string __column = (docFormatGL.conditionCase.Trim().Length == 0) ? _g.d.ic_trans._total_amount : docFormatGL.conditionCase.Trim();
                decimal __amount = Math.Round(data.amount(__column), 2);
                if (__amount != 0)
                {
                    _glDetailStruct __detail = docFormatGL.getDetailStruct();
                    if (docFormatGL.isDebit)
                    {
                        __detail._debit = __amount;
                    }
                    else
                    {
                        __detail._credit = __amount;
                    }
                    __result.Add(__detail);
                }
                return __result;
            }
        }
    }
}
