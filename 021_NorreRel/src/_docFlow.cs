/*
 * Runs the document-flow work for a transaction by building a _docFlowThread from the transaction
 * flag and the packed item-code and document-number strings, then calling its _processAll. The
 * switch lists the transaction types whose work must finish before control returns. Those run
 * synchronously on the caller's thread. Any other type runs on a newly started thread, and the
 * caller returns at once without waiting.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Threading;

namespace NorreRel
{        
    public class _docFlow
    {        
        public void _processAll(_g.g._transControlTypeEnum transFlag, string itemCodePack, string docNoPack)
        {
            
            // Starts false, so any transaction type missing from the switch below runs on a
            // separate thread.
            bool _sameThread = false;
            switch (transFlag)
            {                 
                case _g.g._transControlTypeEnum.บิลรับฝาก :                    
                case _g.g._transControlTypeEnum.ใบสั่งของรับ :                    
                case _g.g._transControlTypeEnum.ใบซื้อ_ใบสั่งของรับ_ :                    
                case _g.g._transControlTypeEnum.ใบวางบิล :                    
                case _g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ :                    
                case _g.g._transControlTypeEnum.ใบรับวางบิล :                    
                case _g.g._transControlTypeEnum.ใบรับวางของ:                    
                case _g.g._transControlTypeEnum.ใบซื้อสินค้าและบริการ_ใบรับวางบิล_ :                    
                case _g.g._transControlTypeEnum.ใบขอเบิกราคา15ล้าน:                    
                case _g.g._transControlTypeEnum.ใบขอเบิกราคา50ล้าน :                    
                case _g.g._transControlTypeEnum.Req_เบิกจ่าย :                    
                case _g.g._transControlTypeEnum.Req_เบิกเงินสดล่วงหน้า :
                case _g.g._transControlTypeEnum.ใบซื้อสินทรัพย์_ใบรับวางบิล_ :                    
                case _g.g._transControlTypeEnum.ใบขอสั่งซื้อสิทรัพย์: 
                case _g.g._transControlTypeEnum.ใบขอสั่งซื้อสิทรัพย์_ใบสั่งซื้อสินทรัพย์:
                case _g.g._transControlTypeEnum.Requisition_ใบขออนุมัติ:         
                    // All the cases above fall through to here, so each listed type forces
                    // synchronous processing.
                    _sameThread = true;
                    break;                
            }
            
            if (!_sameThread)
            {
                // A new Thread is a foreground thread by default, so the process stays alive until
                // this work ends. Nothing joins it, so the caller gets no result or completion
                // signal.
                Thread t1 = new Thread(new ThreadStart(new _docFlowThread(transFlag, itemCodePack, docNoPack)._processAll));
                t1.Start();
            }
            else
            {
                // Here the caller blocks until processing completes, and any exception reaches the
                // caller directly.
                _docFlowThread t1 = new _docFlowThread(transFlag, itemCodePack, docNoPack);
                t1._processAll();
            }
        }
    }
}
