// Stand-in for the Opencoding console's command registry (Opencoding.CommandHandlerSystem.CommandHandlers):
// the game registers named commands; Execute runs one typed line against them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace Opencoding.CommandHandlerSystem
{
	public static class CommandHandlers
	{
		private class Command
		{
			public string Name;
			public Type[] ParameterTypes;
			public ParamInfo[] ParamInfos;
			public Action<object[]> Invoke;
		}

		private static readonly Dictionary<string, Command> _commands =
			new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

		public static void RegisterCommandHandler(Action handler, string name, string description = null, params ParamInfo[] paramInfos)
		{
			Register(name, paramInfos, new Type[0], args => handler());
		}

		public static void RegisterCommandHandler<T1>(Action<T1> handler, string name, string description = null, params ParamInfo[] paramInfos)
		{
			Register(name, paramInfos, new[] { typeof(T1) }, args => handler((T1)args[0]));
		}

		public static void RegisterCommandHandler<T1, T2>(Action<T1, T2> handler, string name, string description = null, params ParamInfo[] paramInfos)
		{
			Register(name, paramInfos, new[] { typeof(T1), typeof(T2) },
				args => handler((T1)args[0], (T2)args[1]));
		}

		public static void RegisterCommandHandler<T1, T2, T3>(Action<T1, T2, T3> handler, string name, string description = null, params ParamInfo[] paramInfos)
		{
			Register(name, paramInfos, new[] { typeof(T1), typeof(T2), typeof(T3) },
				args => handler((T1)args[0], (T2)args[1], (T3)args[2]));
		}

		/// <summary>
		/// Registers every method of the target's type that carries [CommandHandler], under the
		/// attribute's name or else the method's own name.
		/// </summary>
		public static void RegisterCommandHandlers(object target)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (MethodInfo method in target.GetType().GetMethods(flags))
			{
				var attribute = method.GetCustomAttribute<CommandHandlerAttribute>();
				if (attribute == null)
				{
					continue;
				}

				ParameterInfo[] parameters = method.GetParameters();
				var types = new Type[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					types[i] = parameters[i].ParameterType;
				}

				object instance = method.IsStatic ? null : target;
				Register(attribute.Name ?? method.Name, null, types, args =>
				{
					try
					{
						method.Invoke(instance, args);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				});
			}
		}

		public static void UnregisterCommandHandler(string name)
		{
			_commands.Remove(name);
		}

		/// <summary>
		/// Runs one typed line: the command name, then its arguments separated by spaces ("double
		/// quotes" keep spaces inside one argument). Each argument is converted to the handler's
		/// parameter type; a trailing array parameter takes the remaining arguments, as many as
		/// were typed, within what the registered ParamInfos describe (optional ones may be left
		/// out, and then take their DefaultValue). Returns false, with the reason in
		/// message, when the line is refused; the handler then is not called.
		/// </summary>
		public static bool Execute(string line, out string message)
		{
			List<string> tokens;
			if (!Tokenize(line, out tokens, out message))
			{
				return false;
			}

			if (tokens.Count == 0)
			{
				message = "Empty command line.";
				return false;
			}

			Command command;
			if (!_commands.TryGetValue(tokens[0], out command))
			{
				message = string.Format("Unknown command '{0}'.", tokens[0]);
				return false;
			}

			object[] args;
			if (!BindArguments(command, tokens.GetRange(1, tokens.Count - 1), out args, out message))
			{
				return false;
			}

			command.Invoke(args);
			message = null;
			return true;
		}

		private static void Register(string name, ParamInfo[] paramInfos, Type[] parameterTypes, Action<object[]> invoke)
		{
			_commands[name] = new Command
			{
				Name = name,
				ParameterTypes = parameterTypes,
				ParamInfos = paramInfos ?? new ParamInfo[0],
				Invoke = invoke
			};
		}

		private static bool BindArguments(Command command, List<string> given, out object[] args, out string message)
		{
			Type[] types = command.ParameterTypes;
			args = new object[types.Length];
			message = null;

			bool hasTail = types.Length > 0 && types[types.Length - 1].IsArray;
			int fixedCount = hasTail ? types.Length - 1 : types.Length;

			// The tail takes what the ParamInfos describe, up to the first missing entry; with no
			// ParamInfos it takes any number of arguments.
			int described = 0;
			int required = 0;
			while (described < command.ParamInfos.Length && command.ParamInfos[described] != null)
			{
				if (!command.ParamInfos[described].IsOptional)
				{
					required = described + 1;
				}

				described++;
			}

			int min = fixedCount + (hasTail ? required : 0);
			int max = !hasTail ? fixedCount : described > 0 ? fixedCount + described : int.MaxValue;
			if (given.Count < min || given.Count > max)
			{
				string expected = min == max ? min.ToString()
					: max == int.MaxValue ? "at least " + min
					: min + " to " + max;
				message = string.Format("Command '{0}' takes {1} argument(s) but {2} were given.", command.Name, expected, given.Count);
				return false;
			}

			for (int i = 0; i < fixedCount; i++)
			{
				if (!Convert(given[i], types[i], i, command, out args[i], out message))
				{
					return false;
				}
			}

			if (hasTail)
			{
				Type elementType = types[types.Length - 1].GetElementType();
				Array tail = Array.CreateInstance(elementType, Math.Max(given.Count - fixedCount, described));
				for (int i = 0; i < tail.Length; i++)
				{
					ParamInfo info = i < described ? command.ParamInfos[i] : null;
					if (fixedCount + i >= given.Count)
					{
						// An optional argument left out takes its default value, as the array's type holds it.
						object defaultValue = info.DefaultValue;
						if (defaultValue != null && !elementType.IsInstanceOfType(defaultValue))
						{
							defaultValue = System.Convert.ChangeType(defaultValue, elementType, CultureInfo.InvariantCulture);
						}

						tail.SetValue(defaultValue, i);
						continue;
					}

					Type target = info != null && info.Type != null && elementType.IsAssignableFrom(info.Type) ? info.Type : elementType;
					object value;
					if (!Convert(given[fixedCount + i], target, fixedCount + i, command, out value, out message))
					{
						return false;
					}

					tail.SetValue(value, i);
				}

				args[types.Length - 1] = tail;
			}

			return true;
		}

		private static bool Convert(string text, Type type, int index, Command command, out object value, out string message)
		{
			message = null;
			value = null;
			try
			{
				if (type == typeof(string) || type == typeof(object))
				{
					value = text;
				}
				else if (type.IsEnum)
				{
					value = Enum.Parse(type, text, true);
				}
				else if (type == typeof(bool) && (text == "0" || text == "1"))
				{
					value = text == "1";
				}
				else
				{
					value = System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
				}

				return true;
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
			{
				message = string.Format("Command '{0}': argument {1} '{2}' is not a {3}.", command.Name, index + 1, text, type.Name);
				return false;
			}
		}

		private static bool Tokenize(string line, out List<string> tokens, out string message)
		{
			tokens = new List<string>();
			message = null;
			var current = new StringBuilder();
			bool inToken = false;
			bool inQuotes = false;
			foreach (char c in line ?? string.Empty)
			{
				if (c == '"')
				{
					inQuotes = !inQuotes;
					inToken = true;
				}
				else if (char.IsWhiteSpace(c) && !inQuotes)
				{
					if (inToken)
					{
						tokens.Add(current.ToString());
						current.Clear();
						inToken = false;
					}
				}
				else
				{
					current.Append(c);
					inToken = true;
				}
			}

			if (inQuotes)
			{
				message = "Unclosed quote.";
				return false;
			}

			if (inToken)
			{
				tokens.Add(current.ToString());
			}

			return true;
		}
	}
}
