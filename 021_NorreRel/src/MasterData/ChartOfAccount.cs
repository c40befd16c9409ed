/*
 * Chart-of-account record that writes itself, together with its department, side, project, job and
 * allocate link rows, as one string of statements. The caller first fills the five private child
 * lists through the Load*List methods, one DataRow per child, and then calls Insert. Insert
 * optionally deletes the account and all five link tables by account code, inserts the account row
 * into gl_chart_of_account, and then inserts each loaded child into its own *_list table. Every
 * statement goes through _myUtil._convertTextToXmlForQuery, and the results are concatenated in a
 * fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;

namespace NorreRel.MasterData
{
    public class ChartOfAccount : NorreRel.Transaction.TransactionBase
    {
        /// <summary>
        /// These lists have no access modifier, so they are private, and only the Load*List methods
        /// below fill them. Each list stays null until its loader runs.
        /// </summary>
        List<ChartOfAccountDepartment> departments { get; set; }
        List<ChartOfAccountAllocate> allocates { get; set; }
        List<ChartOfAccountJob> jobs { get; set; }
        List<ChartOfAccountProject> projects { get; set; }
        List<ChartOfAccountSide> sides { get; set; }

        /// <summary>
        /// Each loader builds a new list, so a second call drops the rows from the first call. An
        /// empty array gives an empty list rather than null, and a null array throws inside
        /// foreach.
        /// </summary>
        public void LoadDepartmentList(DataRow[] rows)
        {
            this.departments = new List<ChartOfAccountDepartment>();
            foreach (DataRow r in rows)
            {
                ChartOfAccountDepartment d = new ChartOfAccountDepartment();
                d.LoadFromDataRow(r);
                this.departments.Add(d);
            }
        }

        /// <summary>
        /// Same pattern as LoadDepartmentList, filling jobs, which Insert writes to
        /// gl_chart_of_account_job_list.
        /// </summary>
        public void LoadJobList(DataRow[] rows)
        {
            this.jobs = new List<ChartOfAccountJob>();
            foreach (DataRow r in rows)
            {
                ChartOfAccountJob d = new ChartOfAccountJob();
                d.LoadFromDataRow(r);
                this.jobs.Add(d);
            }
        }

        /// <summary>
        /// Same pattern, filling sides, which Insert writes to gl_chart_of_account_side_list.
        /// </summary>
        public void LoadSideList(DataRow[] rows)
        {
            this.sides = new List<ChartOfAccountSide>();
            foreach (DataRow r in rows)
            {
                ChartOfAccountSide d = new ChartOfAccountSide();
                d.LoadFromDataRow(r);
                this.sides.Add(d);
            }
        }

        /// <summary>
        /// Same pattern, filling projects, which Insert writes to gl_chart_of_account_project_list.
        /// </summary>
        public void LoadProjectList(DataRow[] rows)
        {
            this.projects = new List<ChartOfAccountProject>();
            foreach (DataRow r in rows)
            {
                ChartOfAccountProject d = new ChartOfAccountProject();
                d.LoadFromDataRow(r);
                this.projects.Add(d);
            }
        }

        /// <summary>
        /// Same pattern, filling allocates, which Insert writes to
        /// gl_chart_of_account_allocate_list.
        /// </summary>
        public void LoadAllocateList(DataRow[] rows)
        {
            this.allocates = new List<ChartOfAccountAllocate>();
            foreach (DataRow r in rows)
            {
                ChartOfAccountAllocate d = new ChartOfAccountAllocate();
                d.LoadFromDataRow(r);
                this.allocates.Add(d);
            }
        }

        /// <summary>
        /// รหัสผังบัญชี
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// ระดับ
        /// </summary>
        public int account_level { get; set; }
        /// <summary>
        /// ชื่อผังภาษาไทย
        /// </summary>
        public string name_1 { get; set; }
        /// <summary>
        /// ชื่อผังภาษาอังกฤษ
        /// </summary>
        public string name_2 { get; set; }
        /// <summary>
        /// ชื่อเต็ม
        /// </summary>
        public string main_code { get; set; }
        /// <summary>
        /// กลุ่มบัญชี
        /// </summary>
        public string account_group { get; set; }
        /// <summary>
        /// กลุ่มงบกระแสเงินสด
        /// </summary>
        public string cash_flow_group { get; set; }
        /// <summary>
        /// ยกเลิก
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// รายการปรับปรุง 0=ไม่ใช่,1=รายการปรับปรุงสมดุล,2=รายการปรับปรุงปกติ
        /// </summary>
        public int account_type { get; set; }
        /// <summary>
        /// 0=DR,1=CR,2=DR-CR,3=CR-DR
        /// </summary>
        public int balance_mode { get; set; }
        /// <summary>
        /// ความหนาแน่น 0=Debit,1=Credit,2=Double Side
        /// </summary>
        public int side_status { get; set; }
        /// <summary>
        /// หน่วยงาน 0=ไม่ระบุ,1=ระบุ
        /// </summary>
        public int department_status { get; set; }
        /// <summary>
        /// ระดับ 0=ไม่ระบุ,1=ระบุ
        /// </summary>
        public int allocate_status { get; set; }
        /// <summary>
        /// โครงการ 0=ไม่ระบุ,1=ระบุ
        /// </summary>
        public int project_status { get; set; }
        /// <summary>
        /// กิจการ 0=ไม่ระบุ,1=ระบุ
        /// </summary>
        public int job_status { get; set; }
        /// <summary>
        /// 0=บัญชีหมุนเวียน,1=บัญชี่ประเภท GP,2=บัญชี่ประเภท BalanceSheet
        /// </summary>
        public int active_status { get; set; }
        /// <summary>
        /// บัญชีปิด
        /// </summary>
        public string account_close { get; set; }
        /// <summary>
        /// 0=overall,1=cost,2=volmn variance,3=material variance,4=purchase variance,5=issue variance
        /// </summary>
        public int work_in_process_status { get; set; }
        /// <summary>
        /// 0=Overall Setting,1=Manual Setting
        /// </summary>
        public int balance_sheet_status { get; set; }
        /// <summary>
        /// ระบบภาษี 0=ไม่ระบุ,1=ภาษีซื้อ,2=ภาษีขาย
        /// </summary>
        public int tax_type { get; set; }
        public string guid_code { get; set; }
        public string interco { get; set; }
        public string remark { get; set; }

        #region custom

        /// <summary>
        /// Returns the account code itself, unlike the link classes, whose DocNoFilter returns a
        /// constant.
        /// </summary>
        public override string DocNoFilter()
        {
            return this.code;
        }

        /// <summary>
        /// Returns the statements as text and runs nothing itself. The order is: deletes when
        /// requested, then the account row, then departments, sides, projects, jobs and allocates.
        /// </summary>
        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder data2 = new StringBuilder();

            // The six deletes cover the account and all five link tables, whether or not the lists
            // were loaded. Calling Insert(true) with a list left null therefore removes that
            // account's existing links of that kind and writes none back.
            if (deleteFirst)
            {
                // A null code becomes an empty string, and each single quote is doubled so the
                // value fits inside the quoted literal. For example, 11'01 becomes 11''01 and the
                // WHERE clause reads code = '11''01'.
                string accountCode = (this.code ?? "").Replace("'", "''");

                // The account row is removed by code, while every link table below is matched on
                // account_code.
                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM gl_chart_of_account WHERE code = '{0}' ", accountCode))
                );

                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM gl_chart_of_account_depart_list WHERE account_code = '{0}' ", accountCode))
                );

                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM gl_chart_of_account_side_list WHERE account_code = '{0}'  ", accountCode))
                );

                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM gl_chart_of_account_project_list WHERE account_code = '{0}' ", accountCode))
                );

                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM gl_chart_of_account_job_list WHERE account_code = '{0}' ", accountCode))
                );
                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM gl_chart_of_account_allocate_list WHERE account_code = '{0}' ", accountCode))
                );
            }

            // The account row is built from this object's own properties by CreateQueryInsert, and
            // it is placed after the deletes so a re-insert replaces the old row.
            data2.Append(
                _myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("gl_chart_of_account")));

            // Each child is written exactly as it was loaded: its account_code is not set from
            // this.code here. A null list is skipped, and an empty list adds nothing.
            if (this.departments != null)
            {
                foreach (ChartOfAccountDepartment d in this.departments)
                {
                    data2.Append(
                       _myUtil._convertTextToXmlForQuery(
                           d.CreateQueryInsert("gl_chart_of_account_depart_list")
                       )
                   );
                }
            }
            if (this.sides != null)
            {
                foreach (ChartOfAccountSide d in this.sides)
                {
                    data2.Append(
                       _myUtil._convertTextToXmlForQuery(
                           d.CreateQueryInsert("gl_chart_of_account_side_list")
                       )
                   );
                }
            }
            if (this.projects != null)
            {
                foreach (ChartOfAccountProject d in this.projects)
                {
                    data2.Append(
                       _myUtil._convertTextToXmlForQuery(
                           d.CreateQueryInsert("gl_chart_of_account_project_list")
                       )
                   );
                }
            }
            if (this.jobs != null)
            {
                foreach (ChartOfAccountJob d in this.jobs)
                {
                    data2.Append(
                       _myUtil._convertTextToXmlForQuery(
                           d.CreateQueryInsert("gl_chart_of_account_job_list")
                       )
                   );
                }
            }
            if (this.allocates != null)
            {
                foreach (ChartOfAccountAllocate d in this.allocates)
                {
                    data2.Append(
                       _myUtil._convertTextToXmlForQuery(
                           d.CreateQueryInsert("gl_chart_of_account_allocate_list")
                       )
                   );
                }
            }
            // The result is the empty string only when deleteFirst is false and CreateQueryInsert
            // adds nothing.
            return data2.ToString();
        }
        #endregion
    }
}
