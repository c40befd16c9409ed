/*
 * Pushes inventory items flagged for e-order display, and then their images, to the e-order web
 * service, but only when the company profile enables it. _start reads the flagged items, turns
 * each row into a JSON object and passes them to _send in batches. _send posts each batch with the
 * shop's API key in the shopguid header. _start then reads the images whose image_id matches a
 * flagged item code and posts each one separately, as base64, through _sendSyncImage.
 * _getEorderAPIKey fetches that key for the current product code and database from the same
 * service.
 */
using System;
using System.Data;
using MyLib;
using SMLERPControl;
using Newtonsoft.Json.Linq;

namespace FenvoLia
{
    public class _eorderProductSync
    {
        /// <summary>
        /// Product sync and image sync each have their own try block, so a failure while sending
        /// products still lets the image pass run. An exception inside either loop stops the rest
        /// of that loop and is only written to the console.
        /// </summary>
        public void _start()
        {
            if (_g.g._companyProfile._use_fenbeto_eorder == true)
            {
                _myFrameWork _c = new _myFrameWork();
                // start sync normal product
                try
                {
                    // Only items with is_eordershow = 1 are read. Brand, model and main group are
                    // sent as their names when a matching lookup row exists; otherwise coalesce
                    // keeps the raw code.
                    string queryft = "select code, name_1 " +
                    ", coalesce((select name_1 from ic_brand where ic_brand.code = ic_inventory.item_brand), ic_inventory.item_brand) as item_brand " +
                    ", coalesce((select name_1 from ic_model where ic_model.code = ic_inventory.item_model), ic_inventory.item_model) as item_model " +
                    ", coalesce((select name_1 from ic_group where ic_group.code = ic_inventory.group_main), ic_inventory.group_main) as group_main " +
                    ", unit_standard as unit_code, unit_standard_name as unit_name" +
                    ", (select  description from ic_description where ic_description.ic_code = ic_inventory.code) as item_description" +
                    ", remark " +
                    " from ic_inventory where is_eordershow = 1 ";
                    DataSet _ds = _c._queryStream(_myGlobal._databaseName, queryft);

                    DataTable _gData = _ds.Tables[0];
                    JArray _dataArray = new JArray();
                    for (int i = 0; i < _gData.Rows.Count; i++)
                    {
                        string _guid = _gData.Rows[i]["code"].ToString();
                        JObject obj = new JObject();
                        obj.Add("item_code", _gData.Rows[i]["code"].ToString());
                        obj.Add("item_name", _gData.Rows[i]["name_1"].ToString());
                        obj.Add("item_brand", _gData.Rows[i]["item_brand"].ToString());
                        obj.Add("item_model", _gData.Rows[i]["item_model"].ToString());
                        obj.Add("group_main", _gData.Rows[i]["group_main"].ToString());
                        obj.Add("unit_code", _gData.Rows[i]["unit_code"].ToString());
                        obj.Add("unit_name", _gData.Rows[i]["unit_name"].ToString());
                        obj.Add("item_description", _gData.Rows[i]["item_description"].ToString());
                        obj.Add("remark", _gData.Rows[i]["remark"].ToString());
                        _dataArray.Add(obj);

                        // Rows are posted in groups of five. For example, 12 rows go out as 5 and
                        // 5 here, and the last 2 are sent by the call after the loop.
                        if (_dataArray.Count == 5)
                        {
                            _send(_dataArray);
                            _dataArray = new JArray();
                        }
                    }

                    // Sends whatever is left after the loop, so with 10 rows, or with no rows at
                    // all, this call posts an empty array.
                    _send(_dataArray);
                }
                catch (Exception er)
                {
                    Console.WriteLine(er.Message.ToString());
                }
                // end sync normal product

                // start sync image
                try
                {
                    // The exists clause keeps only images whose image_id equals the code of an
                    // item flagged for e-order.
                    string queryft = "select guid_code, image_id from images where exists (select code from ic_inventory where ic_inventory.is_eordershow = 1 and ic_inventory.code = images.image_id ) ";
                    DataSet _ds = _c._queryShort(queryft);

                    if (_ds.Tables.Count > 0)
                    {
                        DataTable _gData = _ds.Tables[0];

                        for (int i = 0; i < _gData.Rows.Count; i++)
                        {
                            JObject obj = new JObject();

                            string _guid = _gData.Rows[i][_g.d.images._guid_code].ToString();
                            string _image_id = _gData.Rows[i][_g.d.images._image_id].ToString();

                            // Each image is loaded, encoded, posted and then disposed before the
                            // next row is read, so only one image's data is held at a time.
                            _fenbetoImage image = new _getImageData(_guid)._getImageGUIDNow(_image_id, _guid);

                            obj.Add("item_code", _image_id);
                            obj.Add("image_guid", _guid);
                            obj.Add("image_file", image.getImageBase64());

                            _sendSyncImage(obj);

                            image._dispose();
                        }
                    }
                }
                catch (Exception er)
                {
                    Console.WriteLine(er.Message.ToString());
                }
                // end sync image
            }
        }

        /// <summary>
        /// Wraps the batch as {"data": [...]} and returns the reply text from jsonPOST.
        /// </summary>
        string _send(JArray data)
        {
            MyLib.SendSMS.WebPostRequest myWebRequest = new MyLib.SendSMS.WebPostRequest(_myGlobal._fenbetoEorderUrl + "/api/itemsync/store");
            myWebRequest.addHeader("shopguid", _g.g._companyProfile._fenbeto_eorder_api_key);
            JObject _json = new JObject();
            _json.Add("data", data);
            string _jsonText = _json.ToString();
            return myWebRequest.jsonPOST(_jsonText);
        }

        string _sendSyncImage(JObject obj)
        {
            string _myResult = "";
            MyLib.SendSMS.WebPostRequest myWebRequest = new MyLib.SendSMS.WebPostRequest(_myGlobal._fenbetoEorderUrl + "/api/itemsync/storeimage");
            myWebRequest.addHeader("shopguid", _g.g._companyProfile._fenbeto_eorder_api_key);
            myWebRequest.jsonPOST(obj.ToString());
            return _myResult;
        }

        /// <summary>
        /// Builds the shopguid lookup URL with the product code and database name in upper case.
        /// Any exception, such as a network error, leaves the result as the empty string.
        /// </summary>
        public string _getEorderAPIKey()
        {
            string _apiKey = "";
            try
            {
                // get api key
                string EorderAPIKeyUrl = _myGlobal._fenbetoEorderUrl + "/api/itemsync/shopguid?product_code=" + _myGlobal._productCode.ToUpper() + "&database_name=" + _myGlobal._databaseName.ToUpper();
                System.Net.WebClient myClient = new System.Net.WebClient();
                _apiKey = myClient.DownloadString(EorderAPIKeyUrl);
            }
            catch
            {
            }
            return _apiKey;
        }
    }
}
