/*
 * Registers commands with CommandHandlers that take one name-or-id argument, and turns that
 * argument back into an integer id through a name-to-id dictionary.
 */
using Opencoding.CommandHandlerSystem;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PELSALIA.Millennium {

    public static class CheatsHelper {

        private static readonly Regex ALPHANUMERIC_REGEX = new Regex("[^a-zA-Z0-9]");

        public static string GetSimplifiedName(string inputName) {
            // Drops every character that is not an ASCII letter or digit and keeps the case, so
            // "Iron Ore-2" becomes "IronOre2".
            return CheatsHelper.ALPHANUMERIC_REGEX.Replace(inputName, string.Empty);
        }

        public static void AddNameListCheat<T>(string commandName, string description, Action<T, object[]> commandHandler, Dictionary<string, int> dictionary) {

            // The keys become the autocomplete options and the first key in enumeration order is
            // the default, so the dictionary needs at least one entry or list[0] throws.
            List<string> list = new List<string>();
            foreach (string name in dictionary.Keys) {
                list.Add(name);
            }
            CommandHandlers.RegisterCommandHandler<T, object[]>(
                        commandHandler,
                        commandName,
                        description,
                        new ParamInfo[]
                        {
                                    new ParamInfo()
                                    {
                                        Type = typeof(string),
                                        IsOptional = false,
                                        Name = "Name or Id",
                                        DefaultValue = list[0],
                                        AutoCompleteOptions = list.ToArray()
                                    },
                            });
        }

        public static int GetId(Dictionary<string, int> dictionary, params object[] args) {
            // The lookup uses the simplified input, so only keys made of letters and digits can
            // match.
            string inputName = CheatsHelper.GetSimplifiedName(args[0].ToString());
            int id;
            dictionary.TryGetValue(inputName, out id);
            // A miss leaves id at 0, and so does a key mapped to 0; the text is then parsed as a
            // number, and 0 comes back if that fails too. Because '-' is stripped, negative ids
            // cannot be entered.
            if (id == 0) {
                int.TryParse(inputName, out id); // allow choosing by id from command line
            }
            return id;
        }
    }
}
