/*
 * Holds a statement's header fields and its detail and footer cell lists, where each cell carries
 * an id, its text and a period number. The _financialDoc method returns a new, empty design
 * document and copies none of these fields into it.
 */
using MyLib;
using NorreRel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELRETEC.StatementDesign
{
    public class _financialStatement
    {
        public string code { get; set; }
        public string title { get; set; }
        public string descriptoin { get; set; }
        public pageSize pageSize { get; set; }
        public List<StatementCell> detailColumn { get; set; }
        public List<StatementCell> footerColumn { get; set; }
        public int ConditionMode { get; set; }
        public List<StatementCondition> conditions { get; set; }
        public Font font;

        public _financialStatement()
        {
            this.detailColumn = new List<StatementCell>();
            this.footerColumn = new List<StatementCell>();
        }
        public StatementDesign._financialDoc _financialDoc()
        {
            return new StatementDesign._financialDoc();
        }
    }
    public class StatementCell
    {
        public string CellId { get; set; }
        public string Text { get; set; }
        public int Period { get; set; }

    }


}
