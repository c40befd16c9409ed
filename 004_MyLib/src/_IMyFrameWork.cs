using System.Data;

namespace MyLib
{
    /// <summary>
    /// Database access abstraction; every call names its target database explicitly.
    /// </summary>
    public interface _IMyFrameWork
    {
        /** เอาไว้ Select ข้อมูลตามเงื่อนไข ที่ส่งไป  คงจะต้อง รองรับ 
         * กรณี sql ที่ return operation id ด้วย */
        DataSet _query(string databaseName, string query);
        /** เอาไว้ระบบ SaveNew ใช้  และจะ return ค่ากลับในรูปแบบ string operation id ที่บอก operation ก่อนหน้า */
        string _queryInsertOrUpdate(string databaseName, string query);
        /** สำหรับการ save data byte ที่ ผ่าน  execute แบบ command */
        string _queryByteData(string databaseName, string __query, object[] __byteValue);
        /** ตรวจสอบว่าส่งข้อมูลไป บน webservice นั้นๆ ได้หรือไม่ */
        bool _statusWebserviceServer(string webserviceName);
    }
}
