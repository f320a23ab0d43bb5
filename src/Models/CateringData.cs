namespace GalsaVan.Models {
	/// <summary>
	/// Holds one catering picture.
	/// </summary>
	public class CateringData{
		public string Image { get; set; }
	
	}
}
