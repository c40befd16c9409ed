using System;
using System.Data;

namespace SMLERPControl
{
    /// <summary>
    /// Reads a picture of the table images (image_id: the code it belongs to, guid_code: the
    /// picture) from the current database.
    /// </summary>
    public class _getImageData
    {
        private string _guid = "";

        public _getImageData(string guid)
        {
            this._guid = guid ?? "";
        }

        /// <summary>
        /// The picture of imageId with guid (this reader's guid when guid is empty), read now; a
        /// picture that isn't there gives an empty one.
        /// </summary>
        public _fenbetoImage _getImageGUIDNow(string imageId, string guid)
        {
            string __guid = (guid == null || guid.Length == 0) ? this._guid : guid;
            string __query = "select " + _g.d.images._image_file + " from " + _g.d.images._table + " where " + _g.d.images._image_id + "=? and " + _g.d.images._guid_code + "=?";
            DataSet __result = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, __query, imageId ?? "", __guid);
            object __data = (__result.Tables.Count > 0 && __result.Tables[0].Rows.Count > 0) ? __result.Tables[0].Rows[0][0] : null;
            return new _fenbetoImage((__data is byte[]) ? (byte[])__data : new byte[0]);
        }
    }
}
