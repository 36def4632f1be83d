namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    using System;
    using System.Linq;

    /// <summary>
    /// Enumarates the possible management levels defined in the soft library.
    /// </summary>
    public enum ManagementLevel
    {
        /// <summary>
        /// Declared first but holds the largest value, 255, so it sits above every real level in
        /// any numeric comparison or value-ordered sort. Enum.GetValues returns values ordered by
        /// magnitude, not by declaration order, so it ends up last there. Keep it outside the 10-27
        /// range so it can never be taken for a real level.
        /// </summary>
        FromTheFuture = 255,

        /// <summary>
        /// Zero is the default of any unassigned ManagementLevel field, so an uninitialised value
        /// reads as NotDefined rather than as a real level.
        /// </summary>
        NotDefined = 0,

        /// <summary>
        /// Real levels start at 10 and follow the major number: level N has value 9 + N. For
        /// example, 1_0 is 10, 5_0 is 14 and 18_0 is 27.
        /// </summary>
        FunctLevelMan1_0 = 10,

        FunctLevelMan2_0 = 11,

        FunctLevelMan3_0 = 12,

        FunctLevelMan4_0 = 13,

        FunctLevelMan5_0 = 14,

        FunctLevelMan6_0 = 15,

        FunctLevelMan7_0 = 16,

        FunctLevelMan8_0 = 17,

        FunctLevelMan9_0 = 18,

        /// <summary>
        /// Values stay contiguous across the two-digit names. 10_0 is 19 and directly follows 9_0
        /// at 18, so comparing values also compares levels.
        /// </summary>
        FunctLevelMan10_0 = 19,

        FunctLevelMan11_0 = 20,

        FunctLevelMan12_0 = 21,

        FunctLevelMan13_0 = 22,

        FunctLevelMan14_0 = 23,

        FunctLevelMan15_0 = 24,

        FunctLevelMan16_0 = 25,

        FunctLevelMan17_0 = 26,

        /// <summary>
        /// Currently the highest real level. A new level should take 28 to keep the 9 + N rule and
        /// stay below FromTheFuture.
        /// </summary>
        FunctLevelMan18_0 = 27
    }


    /// <summary>
    /// Define the service with fonctionality on the catalog version.
    /// The service has directly been installed by SOMachineBasic.Services project.
    /// </summary>
    public interface IManagementLevelService
    {
        /// <summary>
        /// Get the last version of catalog available
        /// </summary>
        Version CurrentCatalogVersion { get; }

        /// <summary>
        /// Gets all the management levels in a descending order.
        /// </summary>
        /// <returns></returns>
        Array GetAllManagementLevelSortByDescending();

        /// <summary>
        /// Gets the ManagementLevel description.
        /// </summary>
        /// <param name="managementLevel">The ManagementLevel.</param>
        /// <returns>Description string.</returns>
        string GetManagementLevelDescription(ManagementLevel managementLevel);

        /// <summary>
        /// Get the highest management level
        /// </summary>
        /// <returns></returns>
        ManagementLevel GetManagementLevelMax();

        /// <summary>
        /// Get the version of catalog
        /// </summary>
        /// <returns></returns>
        Version GetCatalogVersionMax();

        /// <summary>
        /// Gets the version of catalog corresponding to the level
        /// </summary>
        /// <param name="level">the Management level</param>
        /// <returns>The catalog version compatible with the management level</returns>
        /// /// <exception cref="ArgumentException">Incorrect management level</exception>
        Version GetCatalogVersionFromMntLevel(ManagementLevel level);

        /// <summary>
        /// Get the management level following the one given in parameter
        /// </summary>
        /// <param name="catalogVersion">The catalog version</param>
        /// <returns>The following management version</returns>
        ManagementLevel GetManagementLevelFollowingCatalogVersion(Version catalogVersion);

        /// <summary>
        /// Loads the catalogs depending of the ManagementLevel.
        /// Also depends of the ROM size defined in the targeted hardware.
        /// </summary>
        /// <param name="managementLevel"></param>
        void Load(ManagementLevel managementLevel);

        /// <summary>
        /// Check if the management level is corresponding to the version of catalog
        /// SoMboFormat_1_1_mtl contain a list of couples (version, level)
        /// </summary>
        /// <param name="level"></param>
        /// <param name="version"></param>
        /// <returns>True if the couple is correct, else False</returns>
        bool CheckCatalogManagementLevelCompatibility(ManagementLevel level, Version version);

        /// <summary>
        /// Check if the catalog is compatible with SoftwareDescription
        /// </summary>
        /// <param name="version">the version of the catalog</param>
        /// <returns>true is compatible, else false</returns>
        bool CheckCatalogCompatibility(Version version);

        /// <summary>
        /// Gets the minimum version of the catalog that should be compatible with the given version.
        /// </summary>
        /// <param name="version">Catalog version number (ie. 1.1.0.0)</param>
        /// <returns>Catalog version that supposedly has compatibility with given version, null if none</returns>
        Version GetCatalogCompatibleVersion(Version version);

        /// <summary>
        /// Gets the version of the project respecting the format version x.x.x.x
        /// </summary>
        /// <param name="managementLevel"></param>
        /// <returns></returns>
        Version GetProjectVersion(ManagementLevel managementLevel);

        /// <summary>
        /// Get the maximum project version available in the catalog
        /// </summary>
        /// <returns></returns>
        Version GetMaxProjectVersionAvailable();

        /// <summary>
        /// Returns the Management level version from the level enumarator 
        /// </summary>
        /// <param name="level">The ManagementLevel</param>
        /// <returns>the Management level version string</returns>
        string GetManagementLevelNumberVersion(ManagementLevel level);
    }
}
