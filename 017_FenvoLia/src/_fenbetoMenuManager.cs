/*
 * Loads a menu tree from JSON, either from a file or from an open reader, and flattens it into
 * resource entries. The constructors keep the deserialized top-level menus in menuList.
 * AllChildMenu gathers what each top-level menu's ListAllChild returns into one array.
 * ListResourceFromMenu then maps each of those entries to a _resourceStruct.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using MyLib;

namespace FenvoLia
{
    public class _fenbetoMenuManager
    {
        /// <summary>
        /// Stays null after the parameterless constructor and whenever the source is empty.
        /// AllChildMenu and ListResourceFromMenu therefore need an object built by a constructor
        /// that actually found menu data.
        /// </summary>
        List<_smlMenuObject> menuList;

        public _fenbetoMenuManager()
        {
            
        }

        public _fenbetoMenuManager(string fileName)
        {
            _smlMenuObject[] _menuData = _loadMenuJson(fileName);
            if (_menuData != null && _menuData.Length > 0)
            {
                menuList = new List<_smlMenuObject>();
                menuList.AddRange(_menuData);
            }
        }

        public _fenbetoMenuManager(StreamReader stream)
        {
            _smlMenuObject[] _menuData = _loadMenuFromStream(stream);
            if (_menuData != null && _menuData.Length > 0)
            {
                menuList = new List<_smlMenuObject>();
                menuList.AddRange(_menuData);
            }
        }

        public _smlMenuObject[] _loadMenuJson(string fileName)
        {
            // The using block disposes the reader once its content has been read.
            using (StreamReader r = new StreamReader(fileName))
            {
                return _loadMenuFromStream(r);
            }
        }

        public _smlMenuObject[] _loadMenuFromStream(StreamReader sr)
        {
            string _result;

            _result = sr.ReadToEnd();
            // An empty source returns null rather than an empty array, and the constructors treat
            // that null as having no menu.
            if (_result.Length > 0)
                return _loadFromJson(_result);

            return null;
        }

        public _smlMenuObject[] _loadFromJson(string json)
        {
            return JsonConvert.DeserializeObject<List<_smlMenuObject>>(json).ToArray();
        }

        public _smlMenuObject[] AllChildMenu()
        {
            List<_smlMenuObject> _list = new List<_smlMenuObject>();

            foreach (_smlMenuObject _menuData in menuList)
            {
                _smlMenuObject[] _childData = _menuData.ListAllChild();
                if (_childData.Length > 0)
                {
                    _list.AddRange(_childData);
                }
            }

            return _list.ToArray();
        }

        public _resourceStruct[] ListResourceFromMenu()
        {
            List<_resourceStruct> list = new List<_resourceStruct>();
            _smlMenuObject[] _menuAll = AllChildMenu();
            foreach (_smlMenuObject menuData in _menuAll)
            {
                // The menu's Name becomes the resource Code and its Text becomes Name1, with
                // Length always set to 0.
                list.Add(new _resourceStruct() { Code = menuData.Name, Name1 = menuData.Text, Length = 0 });
            }

            return list.ToArray();
        }
    }
}
