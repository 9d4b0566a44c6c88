/*
 * Marks one field or property with the CSV key it maps to and an optional default value given as a
 * string.
 */
using System;

namespace Zenlavio.Util {
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public class CSVElementAttribute : Attribute {
		public CSVElementAttribute(string key, string defaultVal = null) {
			this.key = key;
			this.defaultVal = defaultVal;
		}

		public string key {
			get;
			set;
		}

		public string defaultVal {
			get;
			set;
		}
	}
}
