using System.Collections.Generic;

namespace _g
{
    /// <summary>Side a posting line of a document format takes.</summary>
    public enum AccountTypeEnum
    {
        เดบิต,
        เครดิต,
        เดบิต_เครดิต
    }

    /// <summary>A placeholder of an account code ("&amp;ACC1&amp;") and what it stands for.</summary>
    public class AccountSplitDetail
    {
        public string _tag;
        public string _description;

        public AccountSplitDetail(string tag, string description)
        {
            this._tag = tag;
            this._description = description;
        }
    }

    /// <summary>A posting line of a document format's journal template.</summary>
    public class _actionCodeGL
    {
        public int _code;
        public string _name;
        public AccountTypeEnum _accountType;
        public AccountSplitDetail[] _accountSplit;

        public _actionCodeGL(int code, string name, AccountTypeEnum accountType, AccountSplitDetail[] accountSplit)
        {
            this._code = code;
            this._name = name;
            this._accountType = accountType;
            this._accountSplit = accountSplit;
        }
    }

    /// <summary>The journal template of a document format (screen code and document type).</summary>
    public class _docFormatClass
    {
        public string _docCode;
        public g._transControlTypeEnum _transType;
        public List<_actionCodeGL> _actionGL = new List<_actionCodeGL>();

        public _docFormatClass(string docCode, g._transControlTypeEnum transType)
        {
            this._docCode = docCode;
            this._transType = transType;
        }

        public void addActionGL(_actionCodeGL actionGL)
        {
            this._actionGL.Add(actionGL);
        }
    }
}
