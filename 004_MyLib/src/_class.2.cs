using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing.Imaging;
using System.Management;
using System.IO.Compression;

namespace MyLib
{
    /// <summary>
    /// Class provider (Provider list)
    /// </summary>
    public class _providerListClass
    {
        /// <summary>
        /// ชื่อของ Provider (Name of provider)
        /// </summary>
        public string _name;

        /// <summary>
        /// ประเภทของ Database ที่รองรับ (Database type)
        /// </summary>
        public _myGlobal._databaseType _databaseType;    
    }

    #region Log
    /// <summary>
    /// The default flag starts false. Callers mark at most one entry as the default printer.
    /// </summary>
    public class _printerListClass
    {
        public string _printerName;
        public bool _isDefault=false;
    }

    #endregion
    /// <summary>
    /// โครงสร้างข้อมูลที่คำนวนราคาเสร็จแล้ว
    /// </summary>
    public class _calcDiscountResultStruct
    {
        /// <summary>
        /// ราคาหลัง ลด
        /// </summary>
        public decimal _newPrice = 0M;

        /// <summary>
        /// ราคาปลายทาง
        /// </summary>
        public decimal _realPrice = 0M;
        
        /// <summary>
        /// ข้อความส่วนลด
        /// </summary>
        public string _discountWord = "";

        /// <summary>
        /// จำนวนลด
        /// </summary>
        public decimal _discountAmount = 0M;
    }

    /// <summary>
    /// Marked Serializable so the font settings can be saved and loaded with .NET serializers.
    /// </summary>
    [Serializable]
    public class _programClientConfig
    {
        public string _clientFontName = "";
        /// <summary>
        /// An empty font name combined with a 9-point size means the caller falls back to its own
        /// font choice.
        /// </summary>
        public float _clientFontSize = 9f;
    }
}
