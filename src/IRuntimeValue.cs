/*
 * Declares typed reads of one input's value, one per common primitive, plus As(Type) and As<T> for
 * any other type. Conversion is left to the implementation.
 */
using System;

namespace Pellelix.QuickIntegrationKit
{
	/// <summary>
	/// An input's value, converted on demand.
	/// </summary>
	public interface IRuntimeValue
	{
		bool AsBoolean();

		byte AsByte();

		char AsChar();

		DateTime AsDateTime();

		decimal AsDecimal();

		double AsDouble();

		short AsInt16();

		float AsSingle();

		int AsInt32();

		long AsInt64();

		sbyte AsSByte();

		string AsString();

		ushort AsUInt16();

		uint AsUInt32();

		ulong AsUInt64();

		object As(Type type);

		T As<T>();
	}
}
