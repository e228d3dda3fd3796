/*
 * Tags a field, at most once, with an ailment name set only by the constructor.
 */
using System;

namespace Jalrebex.Character.StatusAilment
{
	[AttributeUsage (AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
	internal class AilmentAttribute : Attribute {
		public AilmentAttribute(String name) {
			this.Name = name;
		}
		
		public String Name { get; private set; }
	}
}
