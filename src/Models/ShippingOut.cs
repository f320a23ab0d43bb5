namespace GalsaVan.Models {
	/// <summary>
	/// Holds one shipping out requirement with a Description.
	/// </summary>
	public class ShippingOut{
		public string Description { get; set; }
	
	}
}
