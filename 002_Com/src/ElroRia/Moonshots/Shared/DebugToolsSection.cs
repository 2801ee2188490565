/*
 * A node of the debug menu tree, holding child sections plus stored button and label elements that
 * persist while the section is hidden.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots;

namespace ElroRia.Moonshots.Shared
{
    public class DebugToolsSection : MoonshotsMonoBehaviour
    {
        public List<DebugToolsSection> Sections = new List<DebugToolsSection>();
        public List<Element> Elements = new List<Element>();

	    public class Element
	    {
		    public string Name;

		    public Element( string name )
		    {
			    this.Name = name;
		    }
	    }

		public class Text : Element
		{
			public string Value;
			public Action<string> SetText;

			/// <summary>
			/// Hands the caller, through setText, an updater that records the new value and
			/// forwards it to SetText once a visible label has filled that field.
			/// </summary>
			public Text( string name, string value, ref Action<string> setText ) : base( name )
			{
				this.Value = value;
				setText = Initialize;
			}

			/// <summary>
			/// No updater is handed out here, so Value changes only by direct assignment.
			/// </summary>
			public Text( string name, string value ) : base( name )
			{
				this.Value = value;
			}

			private void Initialize(string s)
			{
				this.Value = s;
				if (SetText != null)
					SetText(s);
			}
		}

	    public class Button : Element
		{
			public Action OnClick;

		    public Button( string name, Action onClick ) : base( name )
		    {
				this.OnClick = onClick;
		    }
		}
    }
}
