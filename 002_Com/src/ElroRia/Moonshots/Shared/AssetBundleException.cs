/*
 * Exception type that asset bundle loading uses to reject promises.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
	public class AssetBundleException : Exception
	{
		public AssetBundleException(string message)
		: base(message)
		{ }
	}
}
