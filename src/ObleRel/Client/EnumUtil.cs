/*
 * Returns each value declared by enum type T, cast to T.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleRel.Client {
	public static class EnumUtil {
		public static IEnumerable<T> GetValues<T>() {
			return Enum.GetValues(typeof(T)).Cast<T>();
		}
	}
}
