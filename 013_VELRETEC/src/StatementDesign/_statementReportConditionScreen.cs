/*
 * Builds a two-column date-condition screen from a financial document and fills it with that
 * document's stored dates. The document's condition mode decides the layout: a single end date, a
 * from/to range, or up to twelve from/to periods. Callers construct the screen and then call build
 * once with the document.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
//
using MyLib;
using VELRETEC.StatementDesign;

namespace VELRETEC.StatementDesign
{
    public class _statementReportConditionScreen : _myScreen
    {
        public _statementReportConditionScreen()
        {
            // Column 0 holds from-dates and column 1 holds to-dates.
            this._maxColumn = 2;
        }

        public void build(_financialDoc doc)
        {
            // Row stays 0 except in period mode, where each period that is shown moves it down by
            // one.
            int row=0;
            switch ((_g.g._company_mode_statement_condition_type)doc.conditionMode)
            {
                // Only the to-date box is added, in column 1, and it is filled from
                // conditions[0].toDate.
                case _g.g._company_mode_statement_condition_type.BY_DATE:
                    this._addDateBox(row, 1, 1, 1, _g.d.resource_report._to_date, 1, true, false, true, "ถึงวันที่");
                    DateTime finalDate = MyLib._myGlobal._convertDateFromQuery(doc.conditions[0].toDate);
                    this._setDataDate(_g.d.resource_report._to_date, finalDate);
                    break;
                case _g.g._company_mode_statement_condition_type.BY_BETWEEN_DATE:
                    this._addDateBox(row, 0, 1, 1, _g.d.resource_report._from_date, 1, true, false, true, "จากวันที่");
                    this._addDateBox(row, 1, 1, 1, _g.d.resource_report._to_date, 1, true, false, true, "ถึงวันที่");
                    DateTime yearFirstDate = MyLib._myGlobal._convertDateFromQuery(doc.conditions[0].fromDate);
                    DateTime yearFinalDate = MyLib._myGlobal._convertDateFromQuery(doc.conditions[0].toDate);

                    this._setDataDate(_g.d.resource_report._from_date, yearFirstDate);
                    this._setDataDate(_g.d.resource_report._to_date, yearFinalDate);
                    break;
                case _g.g._company_mode_statement_condition_type.BY_PERIOD_DATE:
                    // Needs at least twelve entries in doc.conditions. Each period's field names
                    // get "p" plus its 1-based number, so index 2 gives to_date + "p3".
                    for (int i = 0; i < 12; i++)
                    {
                        int p = i + 1;
                        string fd = doc.conditions[i].fromDate;
                        string td = doc.conditions[i].toDate;

                        DateTime yearFirstDate_p = MyLib._myGlobal._convertDateFromQuery(fd);
                        DateTime yearFinalDate_p = MyLib._myGlobal._convertDateFromQuery(td);

                        // Periods whose start year is 1901 or earlier are skipped and use no row,
                        // so the shown periods stack without gaps. For example, if period 2 is
                        // skipped, period 3 goes on row 1.
                        if (yearFirstDate_p.Year > 1901)
                        {
                            this._addDateBox(row, 0, 1, 1, _g.d.resource_report._from_date + "p" + p.ToString(), 1, true, false, true, "ช่วงที่ " + p.ToString() + " จากวันที่");
                            this._addDateBox(row, 1, 1, 1, _g.d.resource_report._to_date + "p" + p.ToString(), 1, true, false, true, "ถึงวันที่");
                            row++;
                            this._setDataDate(_g.d.resource_report._from_date + "p" + p.ToString(), yearFirstDate_p);
                            this._setDataDate(_g.d.resource_report._to_date + "p" + p.ToString(), yearFinalDate_p);
                        }
                    }
                    break;
            }
            // Requests a repaint after the boxes change. A mode that matches no case adds nothing.
            this.Invalidate();
        }
    }
}
