/*
 * Builds a table of the distinct value combinations in chosen columns of a DataTable. The source
 * table's column types are copied into a new table. Each row matching the filter is reduced to
 * those columns' values. A row is added only when it differs from the last row added, using a
 * comparison that handles DBNull.
 */
using System;
using System.Data;

namespace MyLib
{
    public static class _dataTableExtension
    {
        public static DataTable _selectDistinct(this DataTable SourceTable, string FieldName)
        {
            // An empty filter makes Select return every row.
            return _selectDistinct(SourceTable, FieldName, string.Empty);
        }

        public static DataTable _selectDistinct(this DataTable SourceTable, string FieldNames, string Filter)
        {
            DataTable dt = new DataTable();
            // A source table with no columns gives an empty result table, not null.
            if (SourceTable.Columns.Count == 0)
                return dt;

            //เช็คว่าชื่อ Column ตรงกับ source ไหม
            string[] fieldNames = FieldNames.Replace(" ", "").Split(',');
            // Spaces are removed before splitting, so "Name, Age" becomes ["Name","Age"], and each
            // result column keeps its source type.
            foreach (String fieldName in fieldNames)
            {
                // Any name that is not in the source ends the method with null, so callers must
                // check for null.
                if (SourceTable.Columns.Contains(fieldName))
                    dt.Columns.Add(fieldName, SourceTable.Columns[fieldName].DataType);
                else
                    return null;
            }

            // Each row is checked only against the previously added row, so only adjacent
            // duplicates drop: the values A, A, B, A give A, B, A.
            object[] lastValues = null;
            foreach (DataRow dr in SourceTable.Select(Filter))
            {
                object[] values = _getRowFields(dr, fieldNames);

                //  如果 lastValues 不是空筆 จะเช็ค lastValues กับ values ตัวแรกถ้าเหมือนกัน ก็ไม่เอามา add เป็นรายการใหม่ที่ add ลงไป
                if (lastValues == null || !(_objectComparison(lastValues, values)))
                {
                    lastValues = values;
                    // The values follow fieldNames order, which is also the result's column order.
                    dt.Rows.Add(lastValues);
                }
            }

            return dt;
        }

        /// <summary>
        /// 取出指定Row中fieldNames的值
        /// </summary>
        /// <param name="dr">要處理的Row</param>
        /// <param name="arrFieldNames">要取值Field</param>
        private static object[] _getRowFields(DataRow dr, String[] arrFieldNames)
        {
            if (arrFieldNames.Length == 1)
                return new object[] { dr[arrFieldNames[0]] };
            else
            {
                System.Collections.ArrayList objects = new System.Collections.ArrayList();
                foreach (String fieldName in arrFieldNames)
                    objects.Add(dr[fieldName]);

                return objects.ToArray();
            }
        }

        /// <summary>
        /// 相等的情況(if,esle) // 等號判斷(檢查物件是否相等)
        /// </summary>
        /// <param name="a">object a</param>
        /// <param name="b">object b</param>
        private static Boolean _objectComparison(Object a, Object b)
        {
            // Two DBNull values count as equal, and DBNull against a value counts as unequal.
            // Other values use Equals, so a boxed int 1 and a long 1L differ.
            if (a == DBNull.Value && b == DBNull.Value)
                return true;

            if (a == DBNull.Value || b == DBNull.Value)
                return false;

            return a.Equals(b);
        }

        /// <summary>
        /// 陣列相同情況
        /// </summary>
        /// <param name="a">object[] a</param>
        /// <param name="b">object[] b</param>
        private static Boolean _objectComparison(Object[] a, Object[] b)
        {
            Boolean isEqual = true;
            Boolean isCompare = false;

            if (a.Length == b.Length)
            {
                for (int c = 0; c < a.Length; c++)
                {
                    if (!(isCompare = _objectComparison(a[c], b[c])))
                    {
                        isEqual = false;
                        break;
                    }

                    isEqual &= isCompare;
                }
            }

            return isEqual;
        }
    }
}
