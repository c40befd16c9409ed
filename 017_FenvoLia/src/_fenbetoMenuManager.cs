using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using MyLib;

namespace FenvoLia
{
    public class _fenbetoMenuManager
    {
        /// <summary>
        /// Left null by the parameterless constructor and by empty menu data. AllChildMenu and
        /// ListResourceFromMenu need it set.
        /// </summary>
        List<_fenbetoMenuObject> menuList;

        public _fenbetoMenuManager()
        {
            
        }

        public _fenbetoMenuManager(string fileName)
        {
            _fenbetoMenuObject[] _menuData = _loadMenuJson(fileName);
            if (_menuData != null && _menuData.Length > 0)
            {
                menuList = new List<_fenbetoMenuObject>();
                menuList.AddRange(_menuData);
            }
        }

        public _fenbetoMenuManager(StreamReader stream)
        {
            _fenbetoMenuObject[] _menuData = _loadMenuFromStream(stream);
            if (_menuData != null && _menuData.Length > 0)
            {
                menuList = new List<_fenbetoMenuObject>();
                menuList.AddRange(_menuData);
            }
        }

        public _fenbetoMenuObject[] _loadMenuJson(string fileName)
        {
            // The reader is closed once the content has been read.
            using (StreamReader r = new StreamReader(fileName))
            {
                return _loadMenuFromStream(r);
            }
        }

        /// <summary>
        /// An empty stream gives null rather than an empty array.
        /// </summary>
        public _fenbetoMenuObject[] _loadMenuFromStream(StreamReader sr)
        {
            string _result;

            _result = sr.ReadToEnd();
            if (_result.Length > 0)
                return _loadFromJson(_result);

            return null;
        }

        public _fenbetoMenuObject[] _loadFromJson(string json)
        {
            return JsonConvert.DeserializeObject<List<_fenbetoMenuObject>>(json).ToArray();
        }

        /// <summary>
        /// Gathers ListAllChild of every top-level entry into one flat array, skipping entries with
        /// no children.
        /// </summary>
        public _fenbetoMenuObject[] AllChildMenu()
        {
            List<_fenbetoMenuObject> _list = new List<_fenbetoMenuObject>();

            foreach (_fenbetoMenuObject _menuData in menuList)
            {
                _fenbetoMenuObject[] _childData = _menuData.ListAllChild();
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
            _fenbetoMenuObject[] _menuAll = AllChildMenu();
            foreach (_fenbetoMenuObject menuData in _menuAll)
            {
                // Name becomes the resource code and Text the first name. Length is always 0.
                list.Add(new _resourceStruct() { Code = menuData.Name, Name1 = menuData.Text, Length = 0 });
            }

            return list.ToArray();
        }
    }
}
