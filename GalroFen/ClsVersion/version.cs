namespace ClsVersion
{
    /// <summary>
    /// Version and assembly attribute strings. The full version is the release version plus "." and
    /// the build stamp, e.g. "2026.2.2619" + "." + "16".
    /// </summary>
    class version
{
    public const string FULL_VERSION_STRING = "2026.2.2619.16";
    public const string RELEASE_VERSION_STRING = "2026.2.2619";
    public const string MAJOR_VERSION_STRING = "2026.2";
    public const string DISPLAY_VERSION_STRING = "2026.2";
    public const string BUILD_STAMP_STRING = "16";
    public const string COPYRIGHTYEAR = "2026";
    public const string LEGACY_REGISTRY_COMPANY = "Lantario Software";
    public const string REGISTRY_COMPANY = "Sample Vendor";
    public const string COMPANY_ATTRIBUTE = "Sample Vendor";
    public const string PRODUCT_ATTRIBUTE = "CLS";
    public const string COPYRIGHT_ATTRIBUTE = "Copyright (c) 2026 Seltetor Software Ltd. All rights reserved.";
}

}
