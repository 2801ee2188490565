/*
 * Loads the balancing master JSON and deserializes it as GameConfig, collecting every error
 * instead of stopping at the first. Start runs as a coroutine: it waits for the load, then builds
 * a report that begins with the current time. It shows the report on the label and writes it to
 * Balancing.log, replacing any earlier log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Millenium.Balancing;
using System.IO;

namespace PELSALIA.Millennium {
    public class Validator : MonoBehaviour {
        [SerializeField]
        protected Text Label;
        [SerializeField]
        protected GameConfigScriptable CurrentBalancing;

        IEnumerator Start() {
            // Both paths sit in the parent of the Application.dataPath folder. The load path is a
            // file URL so that WWW can read it.
            string path = "file:///" + Application.dataPath + "/../balancing_masterfile.json";
            string logPath = Application.dataPath + "/../Balancing.log";

            Label.text = string.Format("Validator for {0}\nLoading from: {1}", CurrentBalancing.Version, logPath);

            WWW www = new WWW(path);
            yield return www;

            var result = DateTime.Now + Environment.NewLine;

            // A load error skips parsing and puts its message into the report. An exception thrown
            // while parsing is appended the same way.
            if (string.IsNullOrEmpty(www.error)) {
                try {
                    var jsonText = www.text;
                    var errors = new List<string>();
                    ValidateJson<GameConfig>(jsonText, errors);
                    result += errors.Count > 0 ? string.Join(Environment.NewLine, errors.ToArray()) : "Success";
                } catch (Exception exception) {                   
                    result += Environment.NewLine + exception;
                }
            } else {
                result += Environment.NewLine + www.error;
            }

            Label.text = string.Format("Validator for {0}\nLoading from: {1}\n{2}", CurrentBalancing.Version, logPath, result);

            // FileMode.Create truncates an existing log before writing.
            FileStream fs = new FileStream(logPath, FileMode.Create);
            StreamWriter writer = new StreamWriter(fs);

            // Write to the file using StreamWriter class
            writer.Write(result);

            // Close the file
            writer.Close();
        }

        public T ValidateJson<T>(string json, List<string> errors) {
            JsonSerializerSettings SerializerSettings = new JsonSerializerSettings {
                Error = delegate (object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args) {
                    var originalValue = JsonConvert.SerializeObject(args.ErrorContext.OriginalObject);
                    errors.Add(string.Format("{0}\n{1}\n{2}\n{3}\n{4}", args.ErrorContext.Error.Message, args.ErrorContext.OriginalObject, args.ErrorContext.Member, args.CurrentObject, originalValue));
                    args.ErrorContext.Handled = true;          
                }
            };

            return JsonConvert.DeserializeObject<T>(json, SerializerSettings);
        }
    }
}
