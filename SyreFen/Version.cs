/*
 * Holds compile-time version constants, each the same version written in a different form: dotted,
 * comma-separated, underscore-joined or shortened. Being const, their values are copied into each
 * assembly that uses them, so a change takes effect only after those assemblies are rebuilt.
 */
namespace SyreFen
{
	/// <summary>
	/// Build version stamps; LANREFEN_VER_FULL is sent as the HALBuild telemetry property.
	/// </summary>
	class version
	{
		public const string LANREFEN_VER_BUILD = "0";
		/// <summary>
		/// Comma-separated form of the same four parts as LANREFEN_VER_FULL.
		/// </summary>
		public const string LANREFEN_VER_FILEVERSION = "1,1,3,0";
		public const string LANREFEN_VER_MAJOR = "1";
		public const string LANREFEN_VER_MINOR = "1";
		public const string LANREFEN_VER_REVISION = "3" ;
		public const string LANREFEN_VER_EXTRA = "---VERSIONRELEASE---";
		public const string LANREFEN_VER_CHANGESETID = "999";
		/// <summary>
		/// The same four parts, comma-separated, as in LANREFEN_VER_FILEVERSION.
		/// </summary>
		public const string LANREFEN_VER_PRODUCTVERSION = "1,1,3,0";
		public const string LANREFEN_VER_COMMENTS = "Unofficial local Build";
		public const string LANREFEN_VER_FULL = "1.1.3.0";
		public const string LANREFEN_VER_ORIGINALFILENAME = "";
		/// <summary>
		/// The friendly forms drop trailing parts: major.minor gives "1.1", and adding the revision
		/// gives "1.1.3".
		/// </summary>
		public const string LANREFEN_VER_PRODUCTVERSION_FRIENDLY = "1.1";
		public const string LANREFEN_VER_PRODUCTVERSION_REVISION_FRIENDLY = "1.1.3";
		public const string LANREFEN_VER_PRODUCTVERSION_NOSPACE = "1.1";
		/// <summary>
		/// The underscore forms join the same parts with "_" instead of ".".
		/// </summary>
		public const string LANREFEN_VER_PRODUCTVERSION_NOSPACE_UNDERSCORE = "1_1";
		public const string LANREFEN_VER_PRODUCTVERSION_REVISION_NOSPACE_UNDERSCORE = "1_1_3";
		public const string LANREFEN_VER_PRODUCTVERSION_EXTRA_NOSPACE_UNDERSCORE = "1_1_3";
		public const string LANREFEN_VER_LEGALCOPYRIGHT = "© Garrolor 1995-2024. All rights reserved.";
		public const string LANREFEN_VER_LICENSOR = "Garrolor";
		public const string LANREFEN_VER_ASSEMBLY_PRODUCTVERSION = "1.1.3";
	}
}
