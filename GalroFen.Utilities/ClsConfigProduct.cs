namespace GalroFen.Utilities;

/// <summary>
/// Members after EdgeCam take consecutive values (AlphaCam 2, Radan 3 and so on). Inserting or
/// reordering a member shifts every later value, so new products are added at the end.
/// </summary>
public struct ClsConfigProduct {
	[System.Flags]
	public enum Product {
		/// <summary>
		/// None is -1, so every bit is set, while AllProducts is 0, with no bits set.
		/// </summary>
		None = -1,
		EdgeCam = 1,
		AlphaCam,
		Radan,
		e2i,
		BendCNC,
		Radbend,
		Logistics,
		SurfcamTraditional,
		WorkXplore,
		Surfcam,
		PEPS,
		WorkNC,
		VISI,
		CabinetVision,
		WorkPlan,
		Regression,
		SMIRT,
		AlphacamDesigner,
		EdgecamDesigner,
		SurfcamDesigner,
		WorkNCDesigner,
		VISIDesigner,
		RadanDesigner,
		MachiningStrategist,
		EdgeCamInspect,
		MachiningStrategistDesigner,
		SMIRTDesigner,
		FASYS,
		FASYSDesigner,
		NCSIMUL,
		NGP,
		REcreate,
		Designer,
		VISIChina,
		EdgeCamChina,
		AlphaCamChina,
		RadanChina,
		e2iChina,
		BendCNCChina,
		RadbendChina,
		LogisticsChina,
		SurfcamTraditionalChina,
		WorkXploreChina,
		WorkNCChina,
		CabinetVisionChina,
		WorkPlanChina,
		SMIRTChina,
		MachiningStrategistChina,
		FASYSChina,
		NCSIMULChina,
		REcreateChina,
		DesignerChina,
		Javelin,
		WorkNCDental,
		ESPRIT_EDGE,
		DigitalTwin,
		WorkNCDentalChina,
		ESPRIT_EDGEChina,
		DigitalTwinChina,
		// No product check; set explicitly, since an unvalued member here would take the next value.
		All = 0,
		AllProducts = 0
	}

	/// <summary>
	/// Whether the installed products named in the settings (Products, names separated by commas)
	/// include the product; All needs no product.
	/// </summary>
	public static bool ProductFlagsContain(int product) {
		if (product == (int)Product.All) {
			return true;
		}
		string products = ClsConfig.GetString(null, "Products") ?? "";
		foreach (string name in products.Split(',')) {
			Product installed;
			if (System.Enum.TryParse(name.Trim(), true, out installed) && (int)installed == product) {
				return true;
			}
		}
		return false;
	}
}
