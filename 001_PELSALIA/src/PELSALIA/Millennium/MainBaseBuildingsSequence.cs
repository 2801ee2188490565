/*
 * Loads a building sequence for batch runs from a JSON file in a folder beside the project's
 * Assets folder. Assigning FileName reads and parses the file at once, replaces BuildingsSequence
 * and logs every entry as id:buildingId.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MainBaseBuildingsSequence : ScriptableObject
    {
        public const string BATCH_TOOL_BASE_SCENARIOS = "BatchToolBaseScenarios";
        private string _fileName = string.Empty;

        public string FileName
        {
            set
            {
                _fileName = value;
                LoadData();
            }
        }

        public List<MainBaseSlotWod> BuildingsSequence { get; private set; }

        private void LoadData()
        {
            try
            {
                var path = "{0}/../BatchToolBaseScenarios/{1}.txt";
                // Contains matches ".txt" anywhere in the name: "alpha" reads alpha.txt, while
                // "alpha.txt" is used as given.
                if (_fileName.Contains(".txt"))
                {
                    path = "{0}/../BatchToolBaseScenarios/{1}";
                }

                var newPath = string.Format(path, Application.dataPath, _fileName);
                Debug.LogFormat("Reading {0}", newPath);
                BuildingsSequence = JsonConvert.DeserializeObject<List<MainBaseSlotWod>>(System.IO.File.ReadAllText(newPath));

                for (var i = 0; i < BuildingsSequence.Count; i++)
                {
                    var buildingSequence = BuildingsSequence[i];
                    Debug.LogFormat("{0}:{1}", buildingSequence.Id, buildingSequence.BuildingId);
                }
            }
            catch (Exception e)
            {
                // Errors are only logged. A failed read or parse leaves BuildingsSequence at its
                // previous value, which is null before any load.
                Debug.LogError(e);
            }
        }
    }
}
