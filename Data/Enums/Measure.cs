/*
 * Units for quantities, with Kg as the zero default value.
 */
namespace Data.Enums
{
	public enum Measure { Kg = 0, L = 1, Baleni = 2 }
}
