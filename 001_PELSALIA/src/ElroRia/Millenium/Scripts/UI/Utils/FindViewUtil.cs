/*
 * Finds Widget components under the GameObject tagged MainCanvas, either directly or by first
 * walking down a chain of parent widget types. Both public overloads turn their inputs into a
 * System.Type for the target and an IParentTypeProvider for the parents. One overload works from
 * type name strings and the other from ScriptableWidgetType assets, and both then share the
 * private search. That search returns null when the canvas or any parent in the chain is missing,
 * so callers must handle null as well as an empty array.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.ScriptableTypes;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.UI.Utils
{
    public static class FindViewUtil
    {
        public static Widget[] GetTargetsFrom(string targetType, List<string> parentsType, bool shouldSearchInChildren)
        {
            // Type.GetType returns null when the name can't be resolved, and a type outside the
            // calling assembly or mscorlib needs an assembly-qualified name.
            var type = System.Type.GetType(targetType);
            var typeProvider = new StringParentTypeProvider(parentsType);
            return GetTargetsFrom(type, typeProvider, shouldSearchInChildren);
        }

        public static Widget[] GetTargetsFrom(ScriptableWidgetType targetType, ScriptableWidgetType[] parentsType, bool shouldSearchInChildren)
        {
            var type = targetType.GetWidgetType();
            var typeProvider = new ScriptableParentTypeProvider(parentsType);
            return GetTargetsFrom(type, typeProvider, shouldSearchInChildren);
        }

        private static Widget[] GetTargetsFrom(System.Type castedTargetType, IParentTypeProvider parentsType, bool shouldSearchInChildren)
        {
            var mainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");

            if (mainCanvas == null)
            {
                return null;
            }

            // With no parents, every matching component under the canvas is returned, inactive
            // ones included, and shouldSearchInChildren is ignored.
            if (parentsType.IsEmpty())
            {
                var results = mainCanvas.GetComponentsInChildren(castedTargetType, true);
                // Components that are not Widgets become null entries in the array rather than
                // being dropped.
                return Array.ConvertAll(results, component => component as Widget);
            }
            
            // Example: parents [A, B] give Count 2. A is found under the canvas, the loop runs
            // once to find B under A, and the target is then searched under B.
            int rootParentTypeIndex = 0;
            var wantedParent = mainCanvas.GetComponentInChildren(parentsType.GetTypeAt(rootParentTypeIndex), true) as Widget;

            if (wantedParent == null)
            {
                return null;
            }

            while (rootParentTypeIndex < parentsType.Count - 1)
            {
                // Each deeper level searches only below the previous match. It uses the overload
                // without includeInactive, so unlike the first level it matches only active
                // objects.
                wantedParent = wantedParent.GetComponentInChildren(parentsType.GetTypeAt(++rootParentTypeIndex)) as Widget;

                if (wantedParent == null)
                {
                    return null;
                }
            }


            // True returns every match under the last parent. False wraps the first match in a
            // one-element array, which holds null if nothing matched.
            if (shouldSearchInChildren)
            {
                var childWidgets = wantedParent.GetComponentsInChildren(castedTargetType, true);
                
                return Array.ConvertAll(childWidgets, component => component as Widget);
            }

            return new Widget[] { wantedParent.GetComponentInChildren(castedTargetType, true) as Widget };
        }

        /// <summary>
        /// Lets the search read parent types by index, whichever input form they came from.
        /// </summary>
        private interface IParentTypeProvider
        {
            bool IsEmpty();
            System.Type GetTypeAt(int index);
            
            int Count { get; }
        }

        private class StringParentTypeProvider : IParentTypeProvider
        {
            private readonly List<string> _parentStringTypes;
            
            public StringParentTypeProvider(List<string> parentStringTypes)
            {
                _parentStringTypes = parentStringTypes;
                // Count is read once here, so entries added to the list afterwards are not
                // counted, though GetTypeAt still indexes the live list.
                Count = _parentStringTypes != null ? _parentStringTypes.Count : 0;
            }
            
            public bool IsEmpty() => _parentStringTypes == null || _parentStringTypes.Empty();

            /// <summary>
            /// Resolves the name again on every call, yielding null for a name that doesn't
            /// resolve.
            /// </summary>
            public System.Type GetTypeAt(int index) => 
                _parentStringTypes != null ? System.Type.GetType(_parentStringTypes[index]) : null;

            public int Count { get; private set; }
        }

        private class ScriptableParentTypeProvider : IParentTypeProvider
        {
            private readonly ScriptableWidgetType[] _parentScriptableTypes;

            public ScriptableParentTypeProvider(ScriptableWidgetType[] parentScriptableTypes)
            {
                _parentScriptableTypes = parentScriptableTypes;
                Count = _parentScriptableTypes != null ? _parentScriptableTypes.Length : 0;
            }
            
            public bool IsEmpty()=> _parentScriptableTypes == null || _parentScriptableTypes.Length == 0;

            public System.Type GetTypeAt(int index) =>
                _parentScriptableTypes != null ? _parentScriptableTypes[index].GetWidgetType() : null;

            public int Count { get; private set; }
        }
    }
}
