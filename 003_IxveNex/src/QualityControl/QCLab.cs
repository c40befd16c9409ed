using System;
using System.Collections.Generic;

namespace IxveNex.QualityControl
{
    /// <summary>A lab record (ic_qc_lab) with its containers (ic_qc_lab_container).</summary>
    public class QCLab
    {
        public string LabNo { get; set; } = "";
        /// <summary>The lab this one retests.</summary>
        public string RefLabNo { get; set; } = "";
        public string ItemCode { get; set; } = "";
        public string ItemName { get; set; } = "";
        public string DocRef { get; set; } = "";
        public DateTime DocRefDate { get; set; }
        public string CustCode { get; set; } = "";
        public string LotNumber { get; set; } = "";
        public string MfnName { get; set; } = "";
        public DateTime MfdDate { get; set; }
        public DateTime ExpireDate { get; set; }
        public DateTime RetestDate { get; set; }
        /// <summary>trans_flag of the receipt the goods came on.</summary>
        public int RefDocType { get; set; }
        public string IdentifyBy { get; set; } = "";
        public decimal ContainerQty { get; set; }
        public int DocLineNumber { get; set; }
        public decimal ContainerWeight { get; set; }
        public string UnitCode { get; set; } = "";
        /// <summary>QC status of the lab: 0 quarantine, 1 pass, 2 reject, 3 in process.</summary>
        public int LabStatus { get; set; }
        /// <summary>qc_product_retest_day of the item.</summary>
        public int RetestNextDays { get; set; }
        public List<QCLabContainer> Containers { get; set; } = new List<QCLabContainer>();
    }

    /// <summary>A container of a lab (ic_qc_lab_container).</summary>
    public class QCLabContainer
    {
        public int LineNumber { get; set; }
        public int ContainerNo { get; set; }
        public decimal ContainerPackSize { get; set; }
    }
}
