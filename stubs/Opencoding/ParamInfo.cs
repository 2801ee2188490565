// Stand-in for the Opencoding console's ParamInfo (Opencoding.CommandHandlerSystem): describes one
// argument of a command, as the callers fill it in.
using System;

namespace Opencoding.CommandHandlerSystem
{
	public class ParamInfo
	{
		public Type Type;
		public bool IsOptional;
		public string Name;
		public object DefaultValue;
		public string[] AutoCompleteOptions;
	}
}
