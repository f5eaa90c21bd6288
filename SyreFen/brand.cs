/*
 * Holds compile-time string constants for the company, file description, internal name and product
 * name.
 */
namespace SyreFen
{
	class brand
	{
		public const string LANREFEN_VER_COMPANYNAME = "Garrolor";
		public const string LANREFEN_VER_FILEDESCRIPTION = "Garrolor MI Analytics File";
		public const string LANREFEN_VER_INTERNALNAME = "Garrolor MI Analytics";
		public const string LANREFEN_VER_PRODUCTNAME = "Garrolor MI Analytics";
	}
}
