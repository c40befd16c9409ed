/*
 * Declares plain data holders for permission flags, groups, users, databases, web service state
 * and group membership, plus a catalog class _d whose nested classes each hold a table name and
 * its column names as strings. None of these types has any logic beyond empty constructors and
 * field initializers, so every value they carry is set and read by other code. Several record
 * types keep a previous code next to the current code, together with change and old-record flags.
 * The ArrayList fields are untyped, so readers must cast each element they take out.
 */
using System.Windows.Forms;
using System.Collections;

namespace MyLib
{
    #region Class user login
    /// <summary>
    /// Four access flags plus a found flag, all false on construction, so an instance that is never
    /// filled in grants nothing.
    /// </summary>
    public class _PermissionsType
    {
        public bool _isRead = false;
        public bool _isAdd = false;
        public bool _isEdit = false;
        public bool _isDelete = false;

        /// <summary>
        /// Separate from the four access flags: it can be false while they are false, which lets a
        /// caller tell a lookup with no matching permission from one that matched with every right
        /// denied.
        /// </summary>
        public bool _foundPerMission = false;
    }
    #endregion

    #region Classpermission_group
    /// <summary>
    /// Group record; the class has no access modifier, so it is internal and visible only inside
    /// this assembly.
    /// </summary>
    class _myGroupType
    {
        /// <summary>
        /// Holds a code next to _code, so a record whose code is edited still carries the other
        /// value; nothing here keeps the two in step.
        /// </summary>
        public string _codeOld;
        public string _code;
        public string _name;
        public bool _active = false;
        /// <summary>
        /// Both flags start false; only outside code sets them, and nothing in this class links
        /// them to a difference between _codeOld and _code.
        /// </summary>
        public bool _isChange = false;
        public bool _isOldRecord = false;
    }

    /// <summary>
    /// Database entry; _databaseGroup is a plain string with no reference to _myDatabaseGroupType,
    /// so any match between them is by value only.
    /// </summary>
    class _myDatabaseType
    {
        public string _codeOld;
        public string _code;
        public string _name;
        public string _databaseGroup;
    }

    /// <summary>
    /// User record with the same code, change and old-record fields as _myGroupType, plus login
    /// data.
    /// </summary>
    class _myUserType
    {
        public string _codeOld;
        public string _code;
        public string _name;
        public bool _active = false;
        /// <summary>
        /// A plain string field with no hashing or checks in this class; whatever form is stored is
        /// the form read back.
        /// </summary>
        public string _password;
        public bool _isChange = false;
        public bool _isOldRecord = false;
        /// <summary>
        /// Starts at 0, and _isUser starts true, so a new instance has these values until outside
        /// code changes them.
        /// </summary>
        public int _level = 0;
        public bool _isUser = true;
        /// <summary>
        /// An integer whose 0 default is the only value fixed here; no meaning for other values is
        /// defined in this file.
        /// </summary>
        public int _swapMode = 0;
        public string _device;
    }

    /// <summary>
    /// The only public class in this group besides _PermissionsType, so code outside the assembly
    /// can create it.
    /// </summary>
    public class _myWebserviceType
    {
        public string _webServiceName = "";
        public bool _webServiceConnected = false;
        /// <summary>
        /// Starts at 100000; a per-second byte figure that stays at this default unless outside
        /// code sets it.
        /// </summary>
        public int _connectBytesPerSecond = 100000;  
    }

    class _myGroupMemberType
    {
        /// <summary>
        /// Untyped list; the element type is not fixed by the compiler, so each read needs a cast,
        /// and a wrong cast fails only at run time.
        /// </summary>
        public ArrayList _userCode;
    }

    class _myDatabaseGroupType
    {
        public string _code;
        public string _name;
        /// <summary>
        /// Untyped list like _userCode; it is null until outside code assigns a list, so reading it
        /// on a fresh instance throws.
        /// </summary>
        public ArrayList _adminList;
    }
    #endregion
    #region Class Declaration Data Resource sml


    /// <summary>
    /// Has no fields of its own; it only groups the nested name classes, so members are reached as
    /// _d.sml_user_list._user_code without creating an instance.
    /// </summary>
    public class _d {
        public _d() { }

        #region sml_database_group
        public class sml_database_group
        {
            public sml_database_group() { }
            /// <summary>
            /// These names are public static fields, not const, so code can reassign them, and any
            /// change is seen by every reader for the rest of the process.
            /// </summary>
            public static string _table = "sml_database_group";
            public static string _group_code = "group_code";
            public static string _group_name = "group_name";
        }
        #endregion

        #region sml_database_group_admin
        public class sml_database_group_admin
        {
            public sml_database_group_admin() { }
            public static string _table = "sml_database_group_admin";
            public static string _group_code = "group_code";
            public static string _admin_code = "admin_code";
        }
        #endregion

        #region sml_database_list
        public class sml_database_list
        {
            public sml_database_list() { }
            public static string _table = "sml_database_list";
            public static string _data_group = "data_group";
            public static string _data_code = "data_code";
            public static string _data_name = "data_name";
            public static string _data_database_name = "data_database_name";
            /// <summary>
            /// Unlike the other names in this class, this one is written without spaces around the
            /// equals sign; its value still matches its field name.
            /// </summary>
            public static string _last_database_xml_update="last_database_xml_update";
        }
        #endregion

        #region sml_database_list_user_and_group
        public class sml_database_list_user_and_group
        {
            public sml_database_list_user_and_group() { }
            public static string _table = "sml_database_list_user_and_group";
            public static string _data_group = "data_group";
            public static string _data_code = "data_code";
            public static string _user_or_group_code = "user_or_group_code";
            public static string _user_or_group_status = "user_or_group_status";
        }
        #endregion

        #region sml_group_list
        public class sml_group_list
        {
            public sml_group_list() { }
            public static string _table = "sml_group_list";
            public static string _group_code = "group_code";
            public static string _group_name = "group_name";
            public static string _active_status = "active_status";
            public static string _search = "search";
        }
        #endregion

        #region sml_permissions_group
        /// <summary>
        /// Has the same column names as sml_permissions_user and differs only in _table, so code
        /// can pick either table while keeping one set of column names.
        /// </summary>
        public class sml_permissions_group
        {
            public sml_permissions_group() { }
            public static string _table = "sml_permissions_group";
            public static string _usercode = "usercode";
            public static string _image_file = "image_file";
            public static string _system_id = "system_id";
            public static string _guid_code = "guid_code";
            public static string _menucode = "menucode";
            public static string _menuname = "menuname";
            public static string _isread = "isread";
            public static string _isadd = "isadd";
            public static string _isdelete = "isdelete";
            public static string _isedit = "isedit";
        }
        #endregion

        #region sml_permissions_user
        public class sml_permissions_user
        {
            public sml_permissions_user() { }
            public static string _table = "sml_permissions_user";
            public static string _usercode = "usercode";
            public static string _image_file = "image_file";
            public static string _system_id = "system_id";
            public static string _guid_code = "guid_code";
            public static string _menucode = "menucode";
            public static string _menuname = "menuname";
            public static string _isread = "isread";
            public static string _isadd = "isadd";
            public static string _isdelete = "isdelete";
            public static string _isedit = "isedit";
        }
        #endregion

        #region sml_resource
        public class sml_resource
        {
            public sml_resource() { }
            public static string _table = "sml_resource";
            public static string _data_group = "data_group";
            public static string _code = "code";
            /// <summary>
            /// Six numbered name columns share one pattern, so code can build the name as "name_"
            /// followed by a number from 1 to 6.
            /// </summary>
            public static string _name_1 = "name_1";
            public static string _name_2 = "name_2";
            public static string _name_3 = "name_3";
            public static string _name_4 = "name_4";
            public static string _name_5 = "name_5";
            public static string _name_6 = "name_6";
            public static string _status = "status";
            public static string _length = "length";
        }
        #endregion

        #region sml_user_and_group
        public class sml_user_and_group
        {
            public sml_user_and_group() { }
            public static string _table = "sml_user_and_group";
            public static string _user_code = "user_code";
            public static string _group_code = "group_code";
        }
        #endregion

        #region sml_user_list
        public class sml_user_list
        {
            public sml_user_list() { }
            public static string _table = "sml_user_list";
            public static string _user_code = "user_code";
            public static string _user_name = "user_name";
            public static string _user_password = "user_password";
            public static string _user_level = "user_level";
            public static string _active_status = "active_status";
            public static string _search = "search";
            public static string _device_id = "device_id";
        }
        #endregion

      #region sml_guid
        /// <summary>
        /// Holds login and last-access time columns next to user, computer and database codes.
        /// </summary>
        public class sml_guid
        {
            public sml_guid() { }
            public static string _table = "sml_guid";
            public static string _guid_code = "guid_code";
            public static string _login_time = "login_time";
            public static string _last_access_time = "last_access_time";
            public static string _user_code = "user_code";
            public static string _computer_name = "computer_name";
            public static string _database_code = "database_code";
        }
        #endregion

        #region sml_access_list
        public class sml_access_list
        {
            public sml_access_list() { }
            public static string _table = "sml_access_list";
            public static string _access_time = "access_time";
            public static string _access_type = "access_type";
            public static string _user_code = "user_code";
            public static string _computer_name = "computer_name";
            public static string _database_code = "database_code";
        }
        #endregion

        #region sml_language
        public class sml_language
        {
            public sml_language() { }
            public static string _table = "sml_language";
            /// <summary>
            /// One column per language; a new language needs a new field here, because no numbered
            /// pattern like sml_resource's name_1 to name_6 is used.
            /// </summary>
            public static string _thai_lang = "thai_lang";
            public static string _english_lang = "english_lang";
            public static string _chinese_lang = "chinese_lang";
            public static string _malay_lang = "malay_lang";
            public static string _india_lang = "india_lang";
            public static string _lao_lang = "lao_lang";
        }
        #endregion

        #region sml_screen_capture
        /// <summary>
        /// Holds columns for a full capture and a thumbnail, with the same computer, database and
        /// user code columns as sml_guid.
        /// </summary>
        public class sml_screen_capture
        {
            public sml_screen_capture() { }
            public static string _table = "sml_screen_capture";
            public static string _guid_code = "guid_code";
            public static string _request = "request";
            public static string _capture_time = "capture_time";
            public static string _capture_screen = "capture_screen";
            public static string _computer_name = "computer_name";
            public static string _database_code = "database_code";
            public static string _user_code = "user_code";
            public static string _capture_screen_thumbnail = "capture_screen_thumbnail";

        }
        #endregion

        #region sml_screen_realtime
        /// <summary>
        /// Has no guid, user or database column; computer_name is the only identifying column here.
        /// </summary>
        public class sml_screen_realtime
        {
            public sml_screen_realtime() { }
            public static string _table = "sml_screen_realtime";
            public static string _computer_name = "computer_name";
            public static string _screen_thumbnail = "screen_thumbnail";
            public static string _request_time = "request_time";
            public static string _update_time = "update_time";

        }
        #endregion

        #region sml_permission_links
        public class sml_permission_links
        {
            public sml_permission_links() { }
            public static string _table = "sml_permission_links";
            public static string _menu_code = "menu_code";
            public static string _menu_main = "menu_main";
            public static string _menu_name = "menu_name";
        }
        #endregion

        #region sml_custom_language
        public class sml_custom_language
        {
            public sml_custom_language() { }
            public static string _table = "sml_custom_language";
            public static string _language_code = "language_code";
            public static string _code = "code";
            public static string _name_1 = "name_1";
        }
        #endregion
    }
    #endregion

}
