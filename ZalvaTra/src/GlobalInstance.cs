/*
 * Holds the single shared Config in a static field, which stays null until something assigns it.
 */
using System;

namespace ZalvaTra
{
	// Single copy configurator object
	public static class GlobalInstance
	{
		private static Config _config;
		public  static Config config
		{
			get { return _config; }
			set { _config = value; }
		}
	}
}
