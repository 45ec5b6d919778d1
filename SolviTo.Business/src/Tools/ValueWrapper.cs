using System;
using Newtonsoft.Json;

namespace SolviTo.Business.Tools
{
	/*
	* For value types this is needed because we can't have a default null.
	*/
	public struct ValueWrapper<T> : IValueWrapper
	{
		/// <summary>
		/// hasValue false means "no value" even when value holds the default of T.
		/// </summary>
		public ValueWrapper(T value, bool hasValue)
		{
			Value = value;
			HasValue = hasValue;
		}

		public bool HasValue { get; }

		[JsonProperty(ReferenceLoopHandling = ReferenceLoopHandling.Serialize)]
		public T Value { get; }

		public override bool Equals(object other)
		{
			// An empty wrapper equals only null, so an empty ValueWrapper<int> does not equal 0.
			if (!HasValue) return other == null;
			if (other is ValueWrapper<T> wrapper)
			{
				if (!wrapper.HasValue) return false;
				if (wrapper.Value == null) return Value == null;
				other = wrapper.Value;
			}
			if (other == null) return false;
			// Another ValueWrapper is compared by its inner value; any other object is compared
			// with the inner value through T's Equals.
			return Value != null && Value.Equals(other);
		}

		public override int GetHashCode()
		{
			// Returns 0 when empty, matching Equals treating an empty wrapper as null.
			if (!HasValue) return 0;
			return Value?.GetHashCode() ?? 0;
		}

		public override string ToString()
		{
			// An empty wrapper prints as an empty string rather than the default of T.
			if (!HasValue) return "";
			return Value?.ToString() ?? "";
		}

		/// <summary>
		/// Any assigned value, including default or null, counts as present.
		/// </summary>
		public static implicit operator ValueWrapper<T>(T value)
		{
			return new ValueWrapper<T>(value, true);
		}

		/// <summary>
		/// Returns Value even when HasValue is false, giving the default of T.
		/// </summary>
		public static explicit operator T(ValueWrapper<T> value)
		{
			return value.Value;
		}
	}
}
