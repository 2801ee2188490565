using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ElroRia;
using ElroRia.Moonshots;
using Newtonsoft.Json;
using UnityEngine.Serialization;

/// <summary>
/// General data source to populate your unity object with
/// Data from your Google Docs SpreadSheet
/// </summary>
namespace ElroRia.Moonshots.Shared
{
	public class GoogleSpreadSheet : DataSourceScriptable
	{
        #region CONSTANTS AND STATICS

        // Base Google spread sheet address (returns list of pages)
        private const string GOOGLE_HTTPS_FEED = "https://spreadsheets.google.com/feeds/worksheets/{0}/public/full?alt=json";

        // extension for sheet to receive json format
        public const string JSON_REQUEST = "?alt=json";

        // prefix for your data
        public const string PROPERTY_PREFIX = "gsx$";

        // Key of our title
        public const string PROPERTY_KEY = "$t";

        #endregion

        [SerializeField] private string documentId = string.Empty;
        [SerializeField] private string sheetName = string.Empty;

        protected Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// Values are stored as raw strings; each getter parses on every call and throws
		/// KeyNotFoundException when the row or column is missing.
		/// </summary>
		public override int GetInt( string row, string column )
		{
			return Convert.ToInt32(data[row][column]);
		}

		public override float GetFloat( string row, string column )
		{
			// float.Parse uses the current culture, so a value like "1.5" depends on the device's
			// decimal separator.
			return float.Parse(data[row][column]);
		}

		public override string GetString( string row, string column )
		{
			return data[row][column];
		}

		public override bool GetBool( string row, string column )
		{
			return Convert.ToBoolean(data[row][column]);
		}

		/// <summary>
		/// Two downloads run in order: first the worksheet list for documentId, then the feed of
		/// the sheet whose title equals sheetName.
		/// </summary>
		public override IPromise Refresh()
		{
			var promise = new Promise();

			DownloadUtils.DownloadText(string.Format(GOOGLE_HTTPS_FEED, documentId),
										(s =>
										 {
											 // The outer promise settles only when the second
											 // download has been processed, or rejects if
											 // sheetName is not in the list.
											 OnSpreadSheetDataComplete(s).Then(promise.Resolve, promise.Reject);
										 }));

			return promise;
		}

		public override string[] GetRows()
		{
			var keyArray = new string[data.Keys.Count];
			data.Keys.CopyTo(keyArray, 0);
			return keyArray;
		}

		public override string[] GetColumns()
		{
			// Returns the columns of whichever row the dictionary yields first; other rows may
			// have different columns. With no rows the result is empty.
			foreach (var row in data.Keys)
			{
				int count = data[row].Keys.Count;
				var keyArray = new string[count];
				data[row].Keys.CopyTo(keyArray, 0);
				return keyArray;
			}

			return new string[0];
		}

		private IPromise OnSpreadSheetDataComplete( string text )
		{
            var onDataReceived = new Promise();

            string url = "";
			if (GetSheetHTTPSAddress(text, ref url, sheetName))
            {
                // get json string for selected sheet.
                DownloadUtils.DownloadText(url + JSON_REQUEST, (s => { OnDownloadDataComplete(s); onDataReceived.Resolve(); }));
            }
            else
            {
                onDataReceived.Reject(new Exception("Invalid spread sheet"));
            }

			return onDataReceived;
		}

		protected virtual void OnDownloadDataComplete( string text )
		{
			DeserializeData(text);
		}

		private void DebugData()
		{
			foreach (KeyValuePair<string, Dictionary<string, string>> row in data)
			{
				foreach (KeyValuePair<string,string> kpv in row.Value)
				{
					
				}
			}
		}

		/// <summary>
		/// This is the part of the code that you should feel free to modify to suit your spreadsheet format!
		/// Fills the data with the spreadsheet rows
		/// </summary>
		private void DeserializeData( string text )
		{
            // deserialize json result
            Dictionary<string, object> result = (Dictionary<string, object>)ToPlain(JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JToken>(text));
            
            //FOLD: feed
            Dictionary<string, object> feed = result["feed"] as Dictionary<string, object>;

            //FOLD: entry
            List<object> entry = feed["entry"] as List<object>;
            // Each entry is one spreadsheet row; its "title" value becomes the row key.
            foreach (Dictionary<string, object> elem in entry)
            {
                var title = (string)((Dictionary<string, object>)elem["title"])[PROPERTY_KEY];
                
                foreach(var key in elem.Keys)
                {
                    // Only keys carrying the "gsx$" prefix are cell values; the prefix is stripped
                    // to get the column name, so "gsx$speed" becomes "speed".
                    if(key.Contains(PROPERTY_PREFIX))
                    {
                        var value = ((Dictionary<string, object>)elem[key])[PROPERTY_KEY];
                        
                        var property = key.Replace(PROPERTY_PREFIX, string.Empty);
                        
                        // Rows are merged into the existing data, so a repeated title or a second
                        // Refresh overwrites matching cells and never drops old ones.
                        if(data.ContainsKey(title))
                        {
                            data[title][property] = value.ToString();
                        }
                        else
                        {
                            data[title] = new Dictionary<string, string>();
                            data[title][property] = value.ToString();
                        } 
                    }
                }
            }
		}

		// Converts parsed JSON into nested Dictionary<string, object> / List<object> / plain values.
		internal static object ToPlain( Newtonsoft.Json.Linq.JToken token )
		{
			var obj = token as Newtonsoft.Json.Linq.JObject;
			if (obj != null)
			{
				var dict = new Dictionary<string, object>();
				foreach (var prop in obj.Properties())
				{
					dict[prop.Name] = ToPlain(prop.Value);
				}
				return dict;
			}
			var arr = token as Newtonsoft.Json.Linq.JArray;
			if (arr != null)
			{
				return arr.Select(t => ToPlain(t)).ToList();
			}
			var val = token as Newtonsoft.Json.Linq.JValue;
			return val != null ? val.Value : null;
		}

		private bool GetSheetHTTPSAddress( string googleSpreadSheetjson, ref string Address, string SheetName )
        {
            // Get Object from json
            Dictionary<string, object> result = (Dictionary<string, object>)ToPlain(JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JToken>(googleSpreadSheetjson));

            //FOLD: feed
            Dictionary<string, object> feed = result["feed"] as Dictionary<string, object>;

            // entry list
            List<object> entry = feed["entry"] as List<object>;
            foreach (Dictionary<string, object> elem in entry)
            {
                var title = (string)((Dictionary<string, object>)elem["title"])[PROPERTY_KEY];
                
                // The match is exact and case-sensitive. Only the first link of the matching entry
                // is used as the sheet address.
                if(title == SheetName)
                {
                    List<object> links = elem["link"] as List<object>;
                    Dictionary<string, object> link = links[0] as Dictionary<string, object>;
                    Address = link["href"] as string;
                    return true;
                }
            }

            // Error: Not finding the sheet name which was set in the settings
            return false;
		}

		public override bool Get<T>( string ID, ref T data )
		{
			return false;
		}
	}

	/// <summary>
	/// Google spread sheet adapter which loads every sheet of the document.
	/// </summary>
	[CreateAssetMenu]
    public class MultiSheetGoogleSpreadSheet : ScriptableObject
	{
		#region CONSTANTS AND STATICS

		// Line end delimiter
		public const string END = "\n";

		// Base Google spread sheet address (returns list of pages)
		private const string GOOGLE_HTTPS_FEED = "https://spreadsheets.google.com/feeds/worksheets/{0}/public/full?alt=json";

		// extension for sheet to receive json format
		public const string JSON_REQUEST = "?alt=json";

		// prefix for your data
		public const string PROPERTY_PREFIX = "gsx$";

		// Key of our title
		public const string PROPERTY_KEY = "$t";

		#endregion

        /// <summary>
        /// Maps the row title to a dictionary of column name to cell text, one per sheet.
        /// </summary>
        public class SheetData : Dictionary<string, Dictionary<string, string>>
        {
            //each sheet corresponds to a dictionary of the sheets row header mapped to a dictionary of column header mapped to data
        }
		[SerializeField] private string documentId = string.Empty;

		protected Dictionary<string, SheetData> data = new Dictionary<string, SheetData>();

		public Dictionary<string, SheetData> Data
		{
			get
			{
				return this.data;
			}
		}

		public IPromise Refresh()
		{
			var promise = new Promise();

			DownloadUtils.DownloadText(string.Format(GOOGLE_HTTPS_FEED, documentId),
									   (s =>
										{
											OnSpreadSheetDataComplete(s).Then(promise.Resolve, promise.Reject);
										}));

			return promise;
		}

		public void DebugData()
		{
			foreach (KeyValuePair<string, SheetData> sheetNKVP in data)
			{
				string debugString = string.Empty;
				debugString += "#" + sheetNKVP.Key + END;
				// The string is built and then dropped, so this method has no visible effect.
				foreach (KeyValuePair<string,Dictionary<string, string>> rowKVP in sheetNKVP.Value)
				{
					{
						debugString += "##" + rowKVP.Key + END;
						foreach (KeyValuePair<string, string> columnKVP in rowKVP.Value)
						{
							debugString += "###" + columnKVP.Key + "=" + columnKVP.Value + END;
						}
					}
				}
			}
		}

		private IPromise OnSpreadSheetDataComplete( string text )
		{
			// An empty response, or a list with no sheets, ends in a rejected promise with the
			// same message.
			if (text != string.Empty)
			{
                var urlMap = GetSheetHTTPSAddress(text);
                if (urlMap.Count > 0)
				{
                    var readySheets = new List<IPromise>();
                    foreach (var kvp in urlMap)
                    {
                        readySheets.Add(DownloadSheetText(kvp.Key, kvp.Value));
                    }
                    // Resolves once every sheet download has been parsed.
                    return Promise.All(readySheets);
                }
			}

            return Promise.Rejected(new Exception("Empty text response"));
		}

        private IPromise DownloadSheetText(string sheetName, string sheetURL)
        {
            var promise = new Promise();

            // The sheet entry is created before the download starts, so it exists even while its
            // data is still loading, and a Refresh reuses it.
            if (!this.data.ContainsKey(sheetName))
            {
                this.data.Add(sheetName, new SheetData());
            }

            // get json string for selected sheet.
            DownloadUtils.DownloadText(sheetURL + JSON_REQUEST, (s =>
            {
                OnDownloadDataComplete(s, this.data[sheetName]);
                promise.Resolve();
            }));

            return promise;
        }

		protected virtual void OnDownloadDataComplete( string text, Dictionary<string, Dictionary<string, string>> outData )
		{
			DeserializeData(text, outData);
		}

		/// <summary>
		/// This is the part of the code that you should feel free to modify to suit your spreadsheet format!
		/// Fills the given data with the spreadsheet rows
		/// </summary>
        private void DeserializeData( string text, Dictionary<string, Dictionary<string, string>> outData )
		{
			// deserialize json result
			Dictionary<string, object> result = (Dictionary<string, object>)GoogleSpreadSheet.ToPlain(JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JToken>(text));
			
			//FOLD: feed
			Dictionary<string, object> feed = result["feed"] as Dictionary<string, object>;

			//FOLD: entry
			List<object> entry = feed["entry"] as List<object>;
			foreach (Dictionary<string, object> elem in entry)
			{
				var title = (string)((Dictionary<string, object>)elem["title"])[PROPERTY_KEY];
				
				foreach(var key in elem.Keys)
				{
					if(key.Contains(PROPERTY_PREFIX))
					{
						var value = ((Dictionary<string, object>)elem[key])[PROPERTY_KEY];
						
						var property = key.Replace(PROPERTY_PREFIX, string.Empty);
						
                        if(outData.ContainsKey(title))
						{
                            outData[title][property] = value.ToString();
						}
						else
						{
                            outData[title] = new Dictionary<string, string>();
                            outData[title][property] = value.ToString();
						} 
					}
				}
			}
		}

        private Dictionary<string, string> GetSheetHTTPSAddress(string googleSpreadSheetjson)
        {
            var urlMap = new Dictionary<string, string>();
			// Get Object from json
			Dictionary<string, object> result = (Dictionary<string, object>)GoogleSpreadSheet.ToPlain(JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JToken>(googleSpreadSheetjson));

			//FOLD: feed
			Dictionary<string, object> feed = result["feed"] as Dictionary<string, object>;

			// entry list
			List<object> entry = feed["entry"] as List<object>;
			// If two sheets share a title, the later one replaces the earlier URL.
			foreach (Dictionary<string, object> elem in entry)
			{
                // Get title of sheet page.
				var title = (string)((Dictionary<string, object>)elem["title"])[PROPERTY_KEY];
                // Get Link list
                List<object> links = elem["link"] as List<object>;
                // First link
                Dictionary<string, object> link = links[0] as Dictionary<string, object>;
				// use the HREF which will give us the json sheet
                // Add to the url map.
                urlMap[title] = link["href"] as string;
            }

            return urlMap;
		}

		public bool Get<T>( string ID, ref T data )
		{
			return false;
		}
	}

	/// <summary>
	/// General data source which reads the Json TextAsset jsonFile *needs to be serialised
	/// for Type Creation.
	/// </summary>

    [CreateAssetMenu]
    public class JsonSource : DataSourceScriptable
	{
		[SerializeField]private TextAsset jsonFile;
		private Newtonsoft.Json.Linq.JObject jData;

		public override IPromise Refresh()
		{
			var statusPromise = new Promise();
			if (jsonFile)
			{
				// Parses the whole asset on each Refresh; the getters below throw until this has
				// run once.
				jData = Newtonsoft.Json.Linq.JObject.Parse(jsonFile.text);
				statusPromise.Resolve();
			}
			else
			{
                statusPromise.Reject(new Exception("JsonSource not available please check your jsonFile"));			
			}
			return statusPromise;
		}

		public override int GetInt( string row, string column )
		{
			Newtonsoft.Json.Linq.JToken value = this.jData[row][column];
			// The token is turned back into JSON text and deserialized again to convert it, for
			// example the token 3 becomes "3" and then the int 3.
			return JsonConvert.DeserializeObject<int>(value.ToString());
			
		}

		public override float GetFloat( string row, string column )
		{
			Newtonsoft.Json.Linq.JToken value = this.jData[row][column];
			return JsonConvert.DeserializeObject<float>(value.ToString());
		}

		public override string GetString( string row, string column )
		{
			Newtonsoft.Json.Linq.JToken value = this.jData[row][column];
			return value.ToObject<string>();
		}

		public override bool GetBool( string row, string column )
		{
			Newtonsoft.Json.Linq.JToken value = this.jData[row][column];
			return value.ToObject<bool>();
		}
		
		public override string[] GetRows()
		{
            // Row names are the top-level property names of the JSON object, in document order.
            string[] rows = new string[jData.Count];

            var list = this.jData.Properties().ToList();

            for (int i = 0; i < list.Count; i++)
            {
                rows[i] = list[i].Name;
            }

            return rows;
        }

		public override string[] GetColumns()
		{
			return null;
		}

		public override bool Get<T>( string ID, ref T data )
		{
			// ID is a top-level property; the whole subtree is deserialized into T. A missing ID
			// leaves data unchanged and returns false.
			var jdata = this.jData[ID];
			if (jdata != null)
			{
				data = JsonConvert.DeserializeObject<T>(jdata.ToString());
				return true;
			}
			return false;
		}
	}
}
