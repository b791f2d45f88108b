/*
 * Numbers stock categories from 1 to 7, so no member is 0.
 */
namespace Data.Enums
{
	public enum CategoryType { Osiva=1, Hnojiva=2, PoR=3, Palivo=4, Ostatní=5, Sklizen=6, Prodej=7 }
}
