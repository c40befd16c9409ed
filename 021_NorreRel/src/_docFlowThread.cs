/*
 * Recomputes used_status and doc_success of the documents that the lines of just-saved documents
 * refer to, in one parameterised UPDATE. The constructor takes the control type, which gives the
 * trans_flag of the saved documents, and the packed code and document-number strings. _processAll
 * runs the update and writes any error to the console instead of throwing.
 */
using System;

namespace NorreRel
{
    /// <summary>
    /// After a document is saved: marks the documents its lines refer to (ref_doc_no) as used
    /// (used_status 1 while an active document refers to them) and done (doc_success 1 when every
    /// line is referred to for its whole quantity, in stock units).
    /// </summary>
    public class _docFlowThread
    {
        private _g.g._transControlTypeEnum _transControlType;
        private string _itemCodePack = "";
        private string _docNoPack = "";

        public _docFlowThread(_g.g._transControlTypeEnum transControlType, string itemCodePack, string docNoPack)
        {
            this._transControlType = transControlType;
            this._itemCodePack = itemCodePack;
            this._docNoPack = docNoPack;
        }

        public void _processAll()
        {
            // With no document numbers, no query is run.
            if (this._docNoPack == null || this._docNoPack.Trim().Length == 0)
            {
                return;
            }
            try
            {
                string transFlag = _g.g._transFlagGlobal._transFlag(this._transControlType).ToString();
                // Referred quantity of one source line, in stock units: the sum of qty ×
                // stand_value / divide_value over active lines (last_status 0) pointing at it by
                // ref_doc_no and ref_row, with divide_value 0 treated as 1. For example, qty 2
                // with stand_value 12 and divide_value 1 counts as 24.
                string referQty = "coalesce((select sum(r.qty * r.stand_value / case when r.divide_value = 0 then 1 else r.divide_value end) from ic_trans_detail r where r.ref_doc_no = s.doc_no and r.ref_row = s.line_number and r.last_status = 0), 0)";
                // doc_success stays 0 while any line of the referred document has more stock
                // quantity than is referred to it, otherwise 1; only documents referred to by
                // saved documents of this trans_flag are updated.
                string query = "update ic_trans set " +
                    "used_status = case when exists (select 1 from ic_trans_detail r where r.ref_doc_no = ic_trans.doc_no and r.last_status = 0) then 1 else 0 end, " +
                    "doc_success = case when exists (select 1 from ic_trans_detail s where s.doc_no = ic_trans.doc_no and s.trans_flag = ic_trans.trans_flag and s.qty * s.stand_value / case when s.divide_value = 0 then 1 else s.divide_value end > " + referQty + ") then 0 else 1 end " +
                    "where doc_no in (select ref_doc_no from ic_trans_detail where doc_no = any(?) and trans_flag = " + transFlag + " and coalesce(ref_doc_no, '') <> '')";
                MyLib._queryParameter batch = new MyLib._queryParameter();
                // The packed document numbers are unpacked into one value bound to the ? of doc_no
                // = any(?).
                batch._add(query, (object)MyLib._queryParameter._unpackCodes(this._docNoPack));
                string result = batch._run(MyLib._myGlobal._databaseName);
                // A non-empty result is reported on the console, not thrown.
                if (result.Length > 0)
                {
                    Console.WriteLine("_docFlowThread : " + result);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("_docFlowThread : " + ex.Message);
            }
        }
    }
}
