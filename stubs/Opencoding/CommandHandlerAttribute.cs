// Stand-in for the Opencoding console's [CommandHandler] attribute (Opencoding.CommandHandlerSystem):
// marks a method that CommandHandlers.RegisterCommandHandlers(object) registers as a command.
using System;

namespace Opencoding.CommandHandlerSystem
{
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandHandlerAttribute : Attribute
	{
		public string Name { get; set; }
		public string Description { get; set; }
	}
}
