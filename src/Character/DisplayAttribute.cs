/*
 * Tags a field, at most once, with a name string that is fixed when constructed.
 */
using System;

namespace Jalrebex.Character
{
	[AttributeUsage (AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
	internal class DisplayAttribute : Attribute {
		public DisplayAttribute(String name) {
			this.Name = name;
		}

		public String Name { get; private set; }
	}
}
